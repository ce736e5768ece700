/*
 * Keeps the collider a trigger for the first 0.6 seconds, then makes it solid. At 7.7 s it plays
 * end at 0.8 speed and is destroyed a second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PuzzlePlantTwo : MonoBehaviour
{
	public IEnumerator Start ()
	{
		collider.isTrigger = true;
		
		yield return new WaitForSeconds(0.6f);
		
		collider.isTrigger = false;
		
		yield return new WaitForSeconds(7.1f);
		
		animation["end"].normalizedSpeed = 0.8f;
		animation.Play("end");
		Destroy(gameObject, 1.0f);
	}
}
