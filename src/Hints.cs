/*
 * Shows a hint texture once the player enters this trigger. The texture fades in, stays about four
 * seconds, then fades out and the object destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class Hints : MonoBehaviour
{
	public Texture hintTexture;
	private float alpha = 0;
	private bool start;
	private bool fade;
	private float sizeChange;
	private float height;
	private float timer;

	public void Start()
	{
		this.height = Screen.height;
		// Scales the hint to screen height. At 1050 px it is drawn 512 px square; at 525 px it is
		// drawn 256 px.
		this.sizeChange = this.height / 1050;
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			if (!this.start)
			{
				this.start = true;
			}
		}
	}

	public void Update()
	{
		if (this.start && !this.fade)
		{
			this.alpha += Time.deltaTime;
			// The timer runs only before the fade begins. Alpha reaches 1 after 1 s and the fade
			// starts after 4 s.
			this.timer += Time.deltaTime;
		}
		if (this.fade)
		{
			this.alpha -= Time.deltaTime;
		}
		if (!this.fade && (this.alpha > 1f))
		{
			this.alpha = 1;
		}
		if (this.alpha < 0f)
		{
			this.alpha = 0;
		}
		if (this.timer > 4f)
		{
			this.fade = true;
		}
		// An exact comparison with zero works because the clamp above sets alpha to exactly 0.
		if (this.fade && (this.alpha == 0f))
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, this.alpha);
		// Drawn in the bottom-right corner. Before the trigger fires, alpha is 0, so nothing
		// shows.
		GUI.DrawTexture(new Rect((Screen.width - (512 * this.sizeChange)), (Screen.height - (512 * this.sizeChange)), (512 * this.sizeChange), (512 * this.sizeChange)), this.hintTexture, ScaleMode.ScaleToFit);
	}

	public void Main()
	{
		GUI.color = Color.white;
	}
}
