/*
 * Opens the flower with startBloom after 1.25 seconds, then plays it backwards from its end,
 * closing at 6 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PuzzlePlantOneFlower2 : MonoBehaviour
{
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(1.25f);
		
		animation.Play("startBloom");
		
		yield return new WaitForSeconds(4.75f);
		
		animation["startBloom"].normalizedSpeed = -1.0f;
		animation["startBloom"].normalizedTime = 1.0f;
		animation.Play("startBloom");
	}
}
