/*
 * Walks a bug to the player with its CharacterController while MovementOn, unless it is already
 * close or the player is dead. EnemyManager turns MovementOn off when the player leaves the area;
 * the player coming close turns it back on.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class AIFollow : MonoBehaviour {
	public bool MovementOn = true;
	public float speed = 3;
	private Transform target;
	private Enemy enemy;
	private CharacterController controller;

	public void Start() {
		target = GameObject.Find("MainCharacter").transform;
		enemy = (Enemy)GetComponent("Enemy");
		controller = (CharacterController)GetComponent("CharacterController");
	}

	public void Update() {
		if (enemy.PlayerClose)
			MovementOn = true;

		if (MovementOn && !enemy.EnemyClose && !GameManager.playerKilled)
		{
			Vector3 toPlayer = target.position - transform.position;
			toPlayer.y = 0;
			if (toPlayer.sqrMagnitude > 0.01f)
			{
				transform.rotation = Quaternion.LookRotation(toPlayer);
				controller.Move(toPlayer.normalized * speed * Time.deltaTime);
			}
		}
	}

	public void Main() {
	}
}
