/*
 * Removes fly trail objects according to the player's treeLeaves count. Each frame, flyTrailN
 * destroys itself when treeLeaves equals N minus 1, so at 2 leaves flyTrail3 goes. The match must
 * be exact, and objects named anything other than flyTrail1 to flyTrail5 are never removed.
 */
using System;

[System.Serializable]
public class FlyTrail : UnityEngine.MonoBehaviour
{
	private PlatformerController player = null;
	
	public void Start()
	{
		player = ((PlatformerController)(UnityEngine.GameObject.Find("MainCharacter").GetComponent("PlatformerController")));
	}
	
	public void Update()
	{
		if (player.treeLeaves == 4)
		{
			if (gameObject.name == "flyTrail5")
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		else
		{
			if (player.treeLeaves == 3)
			{
				if (gameObject.name == "flyTrail4")
				{
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			else
			{
				if (player.treeLeaves == 2)
				{
					if (gameObject.name == "flyTrail3")
					{
						UnityEngine.Object.Destroy(gameObject);
					}
				}
				else
				{
					if (player.treeLeaves == 1)
					{
						if (gameObject.name == "flyTrail2")
						{
							UnityEngine.Object.Destroy(gameObject);
						}
					}
					else
					{
						if (player.treeLeaves == 0)
						{
							if (gameObject.name == "flyTrail1")
							{
								UnityEngine.Object.Destroy(gameObject);
							}
						}
					}
				}
			}
		}
	}
	
	public void Main()
	{
	}
}
