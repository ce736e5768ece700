/*
 * Scrolls this object up and slightly right every frame, then snaps it back to its start once it
 * has risen 250 units above it, so it loops without end.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MenuMover1 : MonoBehaviour {

	private float startPosX;// the start position of the section 1 box 
	private float startPosY;
	
	public void Start()
	{
		startPosX = transform.position.x;
		startPosY = transform.position.y;
	}
	
	public void Update()
	{
		if(transform.position.y > startPosY + 250)
		{
			//and the box is passed, set it back to it's origional position.
			Vector3 resetX = transform.position;
			resetX.x = startPosX;
			transform.position = resetX;
			Vector3 resetY = transform.position;
			resetY.y = startPosY;
			transform.position = resetY;
		}
		else // else move section 1 along x and y, by 0.3 and 1.25 respectively.
		{
			Vector3 movedX = transform.position;
			// Each step uses Time.fixedDeltaTime, so the object keeps moving while the menu holds
			// timeScale at 0. With a 0.02 step, y gains 0.025 per frame and resets after 10000
			// frames.
			movedX.x = transform.position.x + 0.3f * Time.fixedDeltaTime;
			transform.position = movedX;
			Vector3 movedY = transform.position;
			movedY.y = transform.position.y + 1.25f * Time.fixedDeltaTime;
			transform.position = movedY;
		}
		
	}
	public void Main()
	{
	}
}
