/*
 * Makes a material's tint pulse back and forth between a semi-transparent start colour and a fully
 * transparent end colour.
 */
using System;
using UnityEngine;

[Serializable]
public class GodrayScript : MonoBehaviour
{
	public Color colorStart = Color.white;
	public Color colorEnd = Color.white;
	public float Rate = UnityEngine.Random.Range(0.075f, 0.2f);
	private float lerp;

	public void Start()
	{
		this.colorStart.a = 0.3f;
		this.colorEnd.a = 0;
	}

	public void Update()
	{
		// PingPong moves lerp from 0 to 1 and back. With Rate 0.1, each half of the swing takes 10
		// seconds.
		this.lerp = Mathf.PingPong(Time.time * this.Rate, 1f);
		this.renderer.material.SetColor("_TintColor", Color.Lerp(this.colorStart, this.colorEnd, this.lerp));
	}

	public void Main()
	{
	}
}
