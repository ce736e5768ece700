/*
 * Grow waits ten seconds, then plays the PuzzlePlantOne clip backwards from its last frame with a
 * reverse sound, and removes the plant one second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PuzzlePlantOne : MonoBehaviour
{
	public AudioClip reverseSound;

	public IEnumerator Grow()
	{
		yield return new WaitForSeconds(10);
		
		animation["PuzzlePlantOne"].normalizedSpeed = -1.0f;
		animation["PuzzlePlantOne"].normalizedTime = 1.0f;
		animation.Play("PuzzlePlantOne");
		audio.clip = reverseSound;
		audio.Play();
		
		Destroy(gameObject, 1.0f);
	}
}
