/*
 * Holds footstep clips and pitch and volume randomness for enemies and requires an AudioSource;
 * its Start does nothing.
 */
using System;
using Boo.Lang;

[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
public class Foot_sound_enemies : UnityEngine.MonoBehaviour
{
	private float soundEffectPitchRandomness = 0.5f;
	private float soundEffectVolumeRandomness = 0.5f;
	public UnityEngine.AudioClip[] walkSounds;
	
	public void Start()
	{
	}
	
	public void Main()
	{
	}
}
