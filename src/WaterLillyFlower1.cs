/*
 * Waits two seconds, plays startBloom backwards from its end so the flower closes, then destroys
 * the object eight seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaterLillyFlower1 : MonoBehaviour {
	public WaterLillyFlower1() {
	}
	
	public IEnumerator Start() {
		yield return new WaitForSeconds(2);
		animation["startBloom"].normalizedSpeed = -1;
		animation["startBloom"].normalizedTime = 1.0f;
		animation.Play("startBloom");
		Object.Destroy(gameObject, 8);
	}
	
	public void Main() {
	}
}
