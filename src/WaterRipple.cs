/*
 * Removes the ripple object three seconds after Main is called.
 */
using UnityEngine;

[System.Serializable]
public class WaterRipple : MonoBehaviour {
	public WaterRipple() {
	}
	
	public void Main() {
		Object.Destroy(gameObject, 3);
	}
}
