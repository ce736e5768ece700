/*
 * Opens the flower with startBloom after one second, then plays it backwards from its end seven
 * seconds later, closing at 8 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PuzzlePlantOneFlower1 : MonoBehaviour
{
	public IEnumerator Start ()
	{
		yield return new WaitForSeconds(1);
		
		animation.Play("startBloom");
		
		yield return new WaitForSeconds(7);
		
		animation["startBloom"].normalizedSpeed = -1.0f;
		animation["startBloom"].normalizedTime = 1.0f;
		animation.Play("startBloom");
	}
}
