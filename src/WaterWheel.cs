/*
 * Starts a 100-damage TakeDamage coroutine when a Player-tagged collider enters, hitting the
 * MainCharacter cached in Start rather than the entering collider.
 */
using UnityEngine;

[System.Serializable]
public class WaterWheel : MonoBehaviour {
	private GameObject player;
	
	public WaterWheel() {
	}
	
	public void Start() {
		player = GameObject.Find("MainCharacter");
	}
	
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player")
		{
			((PlatformerController)player.GetComponent("PlatformerController")).StartCoroutine(((PlatformerController)player.GetComponent("PlatformerController")).TakeDamage(100));
		}
	}
	
	public void Main() {
	}
}
