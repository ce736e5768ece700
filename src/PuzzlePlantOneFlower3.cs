/*
 * Opens the flower with startBloom after 1.5 seconds, then plays it backwards from its end,
 * closing at 4 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PuzzlePlantOneFlower3 : MonoBehaviour
{
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(1.5f);
		
		animation.Play("startBloom");
		
		yield return new WaitForSeconds(2.5f);
		
		animation["startBloom"].normalizedSpeed = -1.0f;
		animation["startBloom"].normalizedTime = 1.0f;
		animation.Play("startBloom");
	}
}
