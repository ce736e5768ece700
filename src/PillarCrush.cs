/*
 * Makes the pillar deadly for a window once GameManager.brokenPillarAnimation is set. Enemies
 * entering its trigger die by ragdoll and move from their level's active count to its dead count,
 * and the player takes 100 damage.
 */
using UnityEngine;

[System.Serializable]
public class PillarCrush : MonoBehaviour {
	public Transform target;
	
	private bool isActive = false;
	private float timer = 0;
	
	public void Start()
	{
		target = GameObject.Find("MainCharacter").transform;
	}
	
	public void Update () {
		if(GameManager.brokenPillarAnimation)
		{
			isActive = true;
			timer += Time.deltaTime;
			
			// isActive is set true every frame, but from 4 onward this Update clears it again, so
			// it stays off.
			if(timer >= 4)
				isActive = false;
			
			//checks timer; after 4 seconds, the pillar should of hit the ground, so it stops crushing
		}
	}
	
	public void OnTriggerEnter (Collider collision) {
		if(isActive && collision.gameObject.tag == "Enemy")
		{
			collision.gameObject.GetComponent<Enemy>().instantDeath = true;
			collision.gameObject.GetComponent<Enemy>().RagDoll();
			// The enemy's level indexes GameManager's per-level counters.
			int level = collision.gameObject.GetComponent<Enemy>().level;
			GameManager.activeEnemies[level] = GameManager.activeEnemies[level] - 1;
			GameManager.deadEnemies[level] = GameManager.deadEnemies[level] + 1;
		}
		else if(isActive && collision.gameObject.tag == "Player")
		{
			target.GetComponent<PlatformerController>().StartCoroutine(target.GetComponent<PlatformerController>().TakeDamage(100));
		}
	}
	public void Main()
	{
	}
}
