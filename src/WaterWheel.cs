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
			((PlatformerController)damage.GetComponent("PlatformerController")).StartCoroutine(((PlatformerController)damage.GetComponent("PlatformerController")).TakeDamage(100));
		}
	}
	
	public void Main() {
	}
}
