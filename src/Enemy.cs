/*
 * A bug's state. PlayerClose follows the player entering and leaving its trigger, EnemyClose is set
 * by the player's EnemyCloseTrigger, and while it is set the bug hurts the player by 10 once a
 * second. RagDoll swaps the bug for its ragdoll prefab, which plays the death.
 */
using UnityEngine;

[System.Serializable]
public class Enemy : MonoBehaviour {
	public int enemyHP = 50;
	public int level = 0;
	public bool instantDeath = false;
	public bool EnemyClose = false;
	public bool PlayerClose = false;
	public float Rate = 1;
	private float hitTimer = 0;
	private PlatformerController player;

	public void Start() {
		player = (PlatformerController)GameObject.Find("MainCharacter").GetComponent("PlatformerController");
	}

	public void Update() {
		if (EnemyClose && !GameManager.playerKilled)
		{
			hitTimer += Time.deltaTime;
			if (hitTimer > Rate)
			{
				player.StartCoroutine_Auto(player.TakeDamage(10));
				hitTimer = 0;
			}
		}
		else
			hitTimer = 0;
	}

	public void RagDoll() {
		// Bug_prefab(Clone) becomes _Prefabs/Bug_ragdoll_prefab.
		string ragdollName = gameObject.name.Replace("(Clone)", "").Replace("_prefab", "_ragdoll_prefab");
		GameObject ragdoll = (GameObject)Instantiate(Resources.Load("_Prefabs/" + ragdollName), transform.position, transform.rotation);
		Ragdoll ragdollScript = (Ragdoll)ragdoll.GetComponent("Ragdoll");
		if (instantDeath)
			ragdollScript.InstantDeath();
		else
			ragdollScript.StartCoroutine(ragdollScript.Death());
		Destroy(gameObject);
	}

	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player")
			PlayerClose = true;
	}

	public void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Player")
			PlayerClose = false;
	}

	public void Main() {
	}
}
