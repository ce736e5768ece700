/*
 * Plays water_volume_anim at most once: Update acts when waterFade is set, then clears both flags
 * so it never replays.
 */
using UnityEngine;

[System.Serializable]
public class WaterWheelAnimation : MonoBehaviour {
	private bool waterFade;
	private bool onceCheck;
	
	public WaterWheelAnimation() {
		waterFade = false;
		onceCheck = true;
	}
	
	public void Update() {
		if (waterFade && onceCheck)
		{
			animation.Play("water_volume_anim");
			waterFade = false;
			onceCheck = false;
		}
	}
	
	public void Main() {
	}
}
