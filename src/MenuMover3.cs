/*
 * Mirrors the rising mover: this object drifts down and slightly left by fixedDeltaTime steps each
 * frame, and returns to its start once it has dropped 250 units below it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MenuMover3 : MonoBehaviour {

	private float startPosX;
	private float startPosY;
	
	public void Start()
	{
		startPosX = transform.position.x;
		startPosY = transform.position.y;
	}
	
	public void Update () 
	{
		if(transform.position.y < startPosY - 250)
		{
			// x and y are written back one at a time, which together restore the full start
			// position.
			Vector3 resetX = transform.position;
			resetX.x = startPosX;
			transform.position = resetX;
			Vector3 resetY = transform.position;
			resetY.y = startPosY;
			transform.position = resetY;
		}
		else
		{
			Vector3 movedX = transform.position;
			movedX.x = transform.position.x - 0.3f * Time.fixedDeltaTime;
			transform.position = movedX;
			Vector3 movedY = transform.position;
			movedY.y = transform.position.y - 1.25f * Time.fixedDeltaTime;
			transform.position = movedY;
		}
		
	}
	public void Main()
	{
	}
}
