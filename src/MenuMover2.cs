/*
 * Slides this object left every frame. Once it is 150 units left of its start, it jumps to 150
 * units right of its start, looping over a 300-unit span.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MenuMover2 : MonoBehaviour {
	
	private float startPos;
	
	public void Start()
	{
		startPos = transform.position.x;
	}
		
	public void Update () 
	{
		if(transform.position.x < startPos - 150)
		{
			Vector3 resetX = transform.position;
			resetX.x = startPos + 150;
			transform.position = resetX;
		}
		else
		{
			Vector3 movedX = transform.position;
			movedX.x = transform.position.x - 1.25f * Time.fixedDeltaTime;
			transform.position = movedX;
		}
		
	}
	public void Main()
	{
	}
}
