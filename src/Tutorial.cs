/*
 * Walks the player through six control prompts in order while player control is held off. Update
 * waits for the input of the first unfinished step and starts Done, which hides the overlay for
 * three seconds and then marks that step finished. OnGUI draws the prompt texture of the first
 * unfinished step. Once all six are done, control returns to the player.
 */
using Boo.Lang;
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Tutorial : MonoBehaviour
{
	public Texture tutorial1;
	
	public Texture tutorial2;
	
	public Texture tutorial3;
	
	public Texture tutorial4;
	
	public Texture tutorial5;
	
	public Texture tutorial6;
	
	/// <summary>
	/// Set to true to suppress the tutorial entirely.
	/// </summary>
	public bool tutorialOff = false;
	
	/// <summary>
	/// True during a step's three-second wait; OnGUI draws nothing then.
	/// </summary>
	private bool wipe = false;
	
	private PlatformerController player = null;
	
	private bool tutorial = true;
	
	/// <summary>
	/// One flag per prompt, 0 to 5, each set by Done; steps are checked strictly in order.
	/// </summary>
	private bool[] tutorialParts = new bool[] { false, false, false, false, false, false };
	
	private GameObject introCam;
	
	private IntroCamera introScript;
	
	public void Start()
	{
		this.player = (PlatformerController)GameObject.Find("MainCharacter").GetComponent("PlatformerController");
		this.introCam = GameObject.Find("IntroCamera");
		this.introScript = (IntroCamera)this.introCam.GetComponent("IntroCamera");
	}

	public void Update()
	{
		// Same as requiring the tutorial unfinished, not switched off, and skipIntro or
		// temple4Done set on the intro camera script.
		if (this.tutorial && !this.tutorialOff && this.introScript.skipIntro || this.tutorial && !this.tutorialOff && this.introScript.temple4Done)
		{
			// Reapplied every frame, so control stays off until the tutorial ends.
			this.player.canControl = false;
			// A step's input starts one wait; input during that wait is not counted again.
			if (this.wipe)
			{
				return;
			}
			if (!this.tutorialParts[0])
			{
				if (Input.GetAxis("R-Trigger") < -0.05f || Input.GetButtonDown("L-Mouse"))
				{
					// The two throw steps only count while the player can throw.
					if (this.player.canThrow)
					{
						this.StartCoroutine_Auto(this.Done(0));
					}
				}
			}
			else if (!this.tutorialParts[1])
			{
				if (Input.GetAxis("L-Trigger") > 0.05f || Input.GetButtonDown("R-Mouse"))
				{
					if (this.player.canThrow)
					{
						this.StartCoroutine_Auto(this.Done(1));
					}
				}
			}
			else if (!this.tutorialParts[2])
			{
				if (Input.GetAxis("Left Bump") != 0)
				{
					this.StartCoroutine_Auto(this.Done(2));
				}
			}
			else if (!this.tutorialParts[3])
			{
				// Steps 3 to 5 use GetButton, so a held button counts as well as a fresh press.
				if (Input.GetButton("X Button"))
				{
					this.StartCoroutine_Auto(this.Done(3));
				}
			}
			else if (!this.tutorialParts[4])
			{
				if (Input.GetButton("B Button"))
				{
					this.StartCoroutine_Auto(this.Done(4));
				}
			}
			else if (!this.tutorialParts[5])
			{
				if (Input.GetButton("Start"))
				{
					this.StartCoroutine_Auto(this.Done(5));
				}
			}
			else if (this.tutorialParts[0] && this.tutorialParts[1] && this.tutorialParts[2] && this.tutorialParts[3] && this.tutorialParts[4] && this.tutorialParts[5])
			{
				this.tutorial = false;
				this.player.canControl = true;
			}
		}
	}

	public IEnumerator Done(int i)
	{
		this.wipe = true;
		yield return new WaitForSeconds(3f);
		this.wipe = false;
		// The step is marked only after the wait; Update skips the steps while wipe is set.
		this.tutorialParts[i] = true;
		yield return null;
	}

	public void OnGUI()
	{
		if (this.tutorial && !this.tutorialOff && this.introScript.skipIntro || this.tutorial && !this.tutorialOff && this.introScript.temple4Done)
		{
			if (this.wipe)
			{
				return;
			}
			if (!this.tutorialParts[0])
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.tutorial1, ScaleMode.ScaleToFit);
			}
			else if (!this.tutorialParts[1])
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.tutorial2, ScaleMode.ScaleToFit);
			}
			else if (!this.tutorialParts[2])
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.tutorial3, ScaleMode.ScaleToFit);
			}
			else if (!this.tutorialParts[3])
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.tutorial4, ScaleMode.ScaleToFit);
			}
			else if (!this.tutorialParts[4])
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.tutorial5, ScaleMode.ScaleToFit);
			}
			else if (!this.tutorialParts[5])
			{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.tutorial6, ScaleMode.ScaleToFit);
			}
		}
	}

	public void Main()
	{
	}

}
