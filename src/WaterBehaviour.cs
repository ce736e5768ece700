/*
 * Runs a water trigger volume that slows and hurts the object named MainCharacter. Entering shows
 * a ripple and, for the player, a splash attached to the character. Staying keeps the character
 * drowning and deals periodic damage. Leaving restores speed and removes the splash. Start must
 * run before any trigger fires so that the cached references exist.
 */
using UnityEngine;

[System.Serializable]
public class WaterBehaviour : MonoBehaviour {
	private PlatformerController player;
	private PlatformerPlayerAnimation playerAnim;
	private PlatformerControllerMovement movement;
	private GameObject newWaterRipple;
	private GameObject newWaterSplashDrowning;
	private float Rate = 1.0f;
	/// <summary>
	/// Seconds spent in the water since the last damage tick; it is not reset on exit, so it
	/// carries over into the next visit.
	/// </summary>
	private float hitTimer = 0;
	/// <summary>
	/// Gates only the entry effects; staying and leaving act regardless of this flag.
	/// </summary>
	public bool isActive = false;
	
	public void Start(){
		player = (PlatformerController)GameObject.Find("MainCharacter").GetComponent("PlatformerController");
		playerAnim = (PlatformerPlayerAnimation)GameObject.Find ("MainCharacter").GetComponent ("PlatformerPlayerAnimation");
		movement = player.movement;
	}
	
	public void OnTriggerEnter(Collider other){
		if (isActive == true) {
			newWaterRipple = (GameObject)Object.Instantiate (Resources.Load ("_Prefabs/WaterRipple_prefab"), new Vector3 (other.transform.position.x, this.transform.position.y + 0.1f, other.transform.position.z), Quaternion.identity);
			if (other.gameObject.tag == "Player") {
				print ("DROWNING");
				newWaterSplashDrowning = (GameObject)Object.Instantiate (Resources.Load ("_Prefabs/waterSplashDrowning_prefab"), new Vector3 (other.transform.position.x, this.transform.position.y, other.transform.position.z), Quaternion.identity);
				newWaterSplashDrowning.transform.parent = player.gameObject.transform;
				// Lifts the splash above the surface by half the character's Y scale plus 0.1, so
				// a scale of 2 raises it by 1.1.
				float YPos = newWaterSplashDrowning.transform.position.y + (player.gameObject.transform.localScale.y * 0.5f + 0.1f);
				Vector3 pos = newWaterSplashDrowning.transform.position;
				pos.y = YPos;
				newWaterSplashDrowning.transform.position = pos;
			}
		}
	}
	
	public void OnTriggerStay(Collider other){
		if (other.gameObject.tag == "Player") {
			playerAnim.Drown();
			player.drowning = true;
			movement.runSpeed = 3;
			hitTimer += Time.deltaTime;
			// With Rate at 1, damage of 10 lands about once per second spent inside.
			if(hitTimer > Rate){
				player.Drown(10);
				hitTimer = 0;
			}
		}
	}
	
	public void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "Player") {
			playerAnim.StopDrown();
			player.drowning = false;
			if(newWaterSplashDrowning != null){
				newWaterRipple = (GameObject)Object.Instantiate(Resources.Load("_Prefabs/WaterRipple_prefab"), new Vector3 (other.transform.position.x, this.transform.position.y + 0.1f, other.transform.position.z), Quaternion.identity);
				Destroy(newWaterSplashDrowning);
			}
			movement.runSpeed = 10;
		}
	}
	
	public void Main() {
	}
}
