/*
 * Starts loading the level named main and draws a full-screen splash meanwhile. Alpha starts at 1
 * with fadeDir 1, so the clamp keeps the splash fully opaque.
 */
using System;
using UnityEngine;

[Serializable]
public class Loading : MonoBehaviour
{
	public Texture splashTexture;
	public float fadeSpeed = 1f;
	public int drawDepth = -1000;
	private float alpha = 1f;
	private int fadeDir = 1;

	public void Start()
	{
		Application.LoadLevel("main");
	}

	public void OnGUI()
	{
		// alpha changes by fadeDir × fadeSpeed per second and is clamped to the range 0 to 1.
		this.alpha += ((this.fadeDir * this.fadeSpeed) * Time.deltaTime);
		this.alpha = Mathf.Clamp01(this.alpha);
		Color guiColor = GUI.color;
		guiColor.a = this.alpha;
		GUI.color = guiColor;
		GUI.depth = this.drawDepth;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.splashTexture);
	}

	public void Main()
	{
	}
}
