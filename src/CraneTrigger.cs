/*
 * Set active by an attack plant's blast; the crane then plays its default animation clip once.
 */
using UnityEngine;

[System.Serializable]
public class CraneTrigger : MonoBehaviour {
	public bool isActive = false;
	private bool onceCheck = true;

	public void Update() {
		if (isActive && onceCheck)
		{
			animation.Play();
			onceCheck = false;
		}
	}

	public void Main() {
	}
}
