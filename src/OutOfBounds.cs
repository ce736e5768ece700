/*
 * Guards a trigger volume outside the play area. When the player enters, a warning prefab is
 * spawned. Every Rate seconds spent inside deals 100 damage. Leaving removes the warning and
 * resets the count, so each visit starts from zero.
 */
using UnityEngine;

[System.Serializable]
public class OutOfBounds : MonoBehaviour {
	
	public float timer = 0;
	public float Rate = 5;
	public GameObject Text = null;
	Transform Player = null;
	
	public void Start () 
	{
		Player = GameObject.Find("MainCharacter").transform;
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			Text = (GameObject) Instantiate(Resources.Load("_Prefabs/Leaving_Demo_Area"));
		}
	}
	
	public void OnTriggerStay (Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			timer += Time.deltaTime;
			if(timer > Rate)
			{
				Player.GetComponent<PlatformerController>().StartCoroutine(Player.GetComponent<PlatformerController>().TakeDamage(100));
				timer = 0;
			}
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			Destroy(Text.gameObject);
			timer = 0;
		}
	}
	public void Main()
	{
	}
}
