using UnityEngine;

/// <summary>
/// Movement settings and state of the hero, serialized with PlatformerController. WaterBehaviour
/// lowers runSpeed while the hero wades and puts it back to 10 on leaving.
/// </summary>
[System.Serializable]
public class PlatformerControllerMovement
{
	public float runSpeed = 10;
	public float inAirControlAcceleration = 1;
	public float gravity = 20;
	public float maxFallSpeed = 20;
	public float speedSmoothing = 5;
	public float rotationSmoothing = 10;
	public Vector3 direction = Vector3.zero;
	public float verticalSpeed = 0;
	public float speed = 0;
	public bool isMoving = false;
	public CollisionFlags collisionFlags;
	public Vector3 velocity;
	public Vector3 inAirVelocity = Vector3.zero;
	public float hangTime = 0;
}
