/*
 * Plays a footstep each time this collider touches a surface tagged Ground, Wood, Stone or Marble,
 * using a random clip from walkSounds and a pitch between 0.95 and 1.05.
 */
using System;
using Boo.Lang;

[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource), typeof(UnityEngine.SphereCollider), typeof(UnityEngine.Rigidbody))]
public class Foot_sound : UnityEngine.MonoBehaviour
{
	public float soundEffectPitchRandomness;
	public UnityEngine.AudioClip[] walkSounds;
	
	public Foot_sound()
	{
		// Default set at construction; a value saved in the Inspector replaces it.
		soundEffectPitchRandomness = 0.05f;
	}
	
	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (((other.gameObject.tag == "Ground") || (other.gameObject.tag == "Wood")) || (other.gameObject.tag == "Stone") || (other.gameObject.tag == "Marble"))
		{
			UnityEngine.AudioSource audio = GetComponent(typeof(UnityEngine.AudioSource)) as UnityEngine.AudioSource;
			// Integer Range excludes the top value, so any index it returns is valid, but
			// walkSounds needs at least one clip.
			audio.clip = walkSounds[UnityEngine.Random.Range(0, walkSounds.Length)];
			audio.pitch = UnityEngine.Random.Range(1 - soundEffectPitchRandomness, 1 + soundEffectPitchRandomness);
			audio.Play();
		}
	}
	
	public void Main()
	{
	}
}
