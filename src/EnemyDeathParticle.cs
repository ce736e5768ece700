/*
 * Plays a splat once when spawned, with pitch and volume each picked between 0.5 and 1.5 so
 * repeated deaths sound different, then removes the object after 5 seconds.
 */
using System;

[System.Serializable]
public class EnemyDeathParticle : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip splatSound;
	private float soundEffectPitchRandomness = 0.5f;
	private float soundEffectVolumeRandomness = 0.5f;
	
	public void Start()
	{
		audio.pitch = UnityEngine.Random.Range(1 - soundEffectPitchRandomness, 1 + soundEffectPitchRandomness);
		audio.volume = UnityEngine.Random.Range(1 - soundEffectVolumeRandomness, 1 + soundEffectVolumeRandomness);
		audio.PlayOneShot(splatSound);
		UnityEngine.Object.Destroy(gameObject, 5);
	}
	
	public void Main()
	{
	}
}
