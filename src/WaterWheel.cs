using UnityEngine;

[System.Serializable]
public class WaterWheel : MonoBehaviour {
	private GameObject damage;
	
	public WaterWheel() {
	}
	
	public void Start() {
		damage = GameObject.Find("MainCharacter");
	}
	
	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player")
		{
			PlatformerController player = (PlatformerController)damage.GetComponent("PlatformerController");
			player.StartCoroutine(player.TakeDamage(100));
		}
	}
	
	public void Main() {
	}
}
