/*
 * The main camera. LateUpdate follows MainCharacter from behind and above and looks at it. While
 * canControl and not disableInput, the look axes turn it: Mouse X around the player, Mouse Y tilts
 * it up and down (inverted while the pause menu's Invert Y is on). The tilt stays while tiltUpDown
 * is set and levels out once it is cleared. RubberCam(1) at a jump holds the follow height at the
 * take-off point; RubberCam(2) at landing follows the player's height again.
 */
using UnityEngine;

[System.Serializable]
public class CameraScript : MonoBehaviour {
	public bool canControl = false;
	public bool disableInput = false;
	public bool tiltUpDown = false;
	public float distance = 8;
	public float height = 3;
	public float turnSpeed = 120;
	public float maxTilt = 40;
	private Transform target;
	private StartMenu startMenu;
	private float yaw = 0;
	private float tilt = 0;
	private bool rubber = false;
	private float rubberHeight = 0;

	public void Start() {
		target = GameObject.Find("MainCharacter").transform;
		startMenu = (StartMenu)GameObject.Find("StartMenu").GetComponent("StartMenu");
		yaw = target.eulerAngles.y;
	}

	public void LateUpdate() {
		if (canControl && !disableInput)
		{
			yaw += Input.GetAxis("Mouse X") * turnSpeed * Time.deltaTime;
			float look = Input.GetAxis("Mouse Y");
			if (startMenu.YaxisInvert)
				look = -look;
			if (look != 0)
			{
				tilt = Mathf.Clamp(tilt + look * turnSpeed * Time.deltaTime, -maxTilt, maxTilt);
				tiltUpDown = true;
			}
		}

		if (!tiltUpDown)
			tilt = 0;

		Vector3 focus = target.position;
		if (rubber)
			focus.y = rubberHeight;
		transform.position = focus + Quaternion.Euler(tilt, yaw, 0) * new Vector3(0, height, -distance);
		transform.rotation = Quaternion.LookRotation(focus - transform.position);
	}

	public void RubberCam(int state, Vector3 position) {
		if (state == 1)
		{
			rubber = true;
			rubberHeight = position.y;
		}
		else if (state == 2)
			rubber = false;
	}

	public void Main() {
	}
}
