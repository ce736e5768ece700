/*
 * Runs the opening camera sequence and then hands control to the player. The Start coroutine
 * lowers the audio pitch and waits 34 s. It then plays a scream, waits 11 s more and sets
 * introDone. Update plays the camera animation once. On introDone it switches to the main camera
 * and spawns the temple text, and four seconds later, when temple4Done is set, it restores control
 * and destroys itself. If skipIntro is set, Start makes the handover at once. Other scripts read
 * skipIntro and temple4Done to know when gameplay may begin.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class IntroCamera : MonoBehaviour
{
	public bool skipIntro;
	public AudioClip screamSound;
	private GameObject MainCamera;
	private GameObject MenuCamera;
	private GameObject temple4;
	private PlatformerController player;
	public bool playingIntro;
	public bool introDone;
	public bool temple4Done;
	private bool onceCheck;

	public IEnumerator Start()
	{
		this.MainCamera = GameObject.Find("MainCamera");
		this.MenuCamera = GameObject.Find("MenuCamera");
		this.player = (PlatformerController) GameObject.Find("MainCharacter").GetComponent("PlatformerController");
		this.player.hudON = false;
		// The skip path swaps listener and camera to MainCamera, re-enables camera control and the
		// HUD, and destroys this object.
		if (this.skipIntro)
		{
			Boo.Lang.Runtime.RuntimeServices.SetProperty(base.GetComponent("AudioListener"), "enabled", false);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(this.MainCamera.GetComponent("AudioListener"), "enabled", true);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(base.GetComponent("Camera"), "enabled", false);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(this.MainCamera.GetComponent("Camera"), "enabled", true);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(this.MainCamera.GetComponent("CameraScript"), "canControl", true);
			this.player.hudON = true;
			this.player.SetControllable(true);
			UnityEngine.Object.Destroy(this.gameObject);
		}
		base.audio.pitch = 0.4f;
		yield return new WaitForSeconds(34f);
		base.audio.PlayOneShot(this.screamSound);
		yield return new WaitForSeconds(11f);
		this.introDone = true;
	}

	public void Update()
	{
		if (this.skipIntro)
		{
			// With skipIntro set, the object is deactivated, so the intro animation never plays.
			this.gameObject.active = false;
		}
		else
		{
			if (!(this.skipIntro || this.playingIntro))
			{
				this.PlayIntro();
				this.playingIntro = true;
			}
		}
		// onceCheck makes the switch to the main camera and the start of the 4 s temple text timer
		// happen only once. In total, control returns about 49 s after Start.
		if (this.introDone && (this.onceCheck == false))
		{
			Boo.Lang.Runtime.RuntimeServices.SetProperty(base.GetComponent("AudioListener"), "enabled", false);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(this.MainCamera.GetComponent("AudioListener"), "enabled", true);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(base.GetComponent("Camera"), "enabled", false);
			base.animation.Stop("IntroCam_anim");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(this.MainCamera.GetComponent("Camera"), "enabled", true);
			this.temple4 = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("_Prefabs/Temple4Text"));
			base.StartCoroutine(this.Temple4Text());
			this.onceCheck = true;
		}
		// Once temple4Done is set, this block removes the text, restores camera control, the HUD
		// and player control, and destroys the intro object.
		if (this.temple4Done)
		{
			UnityEngine.Object.Destroy(this.temple4);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(this.MainCamera.GetComponent("CameraScript"), "canControl", true);
			this.player.hudON = true;
			this.player.SetControllable(true);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public void PlayIntro()
	{
		base.animation.Play("IntroCam_anim");
	}

	public IEnumerator Temple4Text()
	{
		yield return new WaitForSeconds(4f);
		this.temple4Done = true;
	}

	public void Main()
	{
	}
}
