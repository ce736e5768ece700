/*
 * Drives the boss. On wake it finds the player, the shared managers and its particle emitters.
 * Each frame it picks one of three behaviours from two flags set by triggers. PlayerClose, set by
 * this object's own trigger, makes it face the player and deal timed melee damage. SprayAttack,
 * set by a child EnemySprayTrigger, runs a lock-on and then a spray coroutine, and Update steers
 * that coroutine's projectile. With neither flag set it only turns toward the player. TakeDamage
 * lowers HP, swaps materials and calls in enemy waves at two thresholds. Once HP reaches zero,
 * Update replaces the boss with a ragdoll.
 */
using System;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.CharacterController))]
public class EnemyBoss : UnityEngine.MonoBehaviour
{
	private UnityEngine.Transform thisTransform;
	public UnityEngine.Transform target;
	public bool PlayerClose = false;
	public bool SprayAttack = false;
	private System.Boolean playerGrounded = false;
	private UnityEngine.CharacterController playerController = null;
	public float speed = 20f;
	public float gravity = 20f;
	public float rotationSpeed = 5f;
	public float timer = 0f;
	public float Rate = 1f;
	public float enemyCombatSpeed = UnityEngine.Random.Range(0.4f, 1f);
	public float enemyRotSpeed = UnityEngine.Random.Range(0.4f, 0.7f);
	private UnityEngine.CharacterController controller;
	private float hitTimer = 0f;
	private float lockTimer = 0f;
	private float waitTimer = 0f;
	private UnityEngine.Vector3 relativePos = UnityEngine.Vector3.zero;
	private UnityEngine.Quaternion rotation = UnityEngine.Quaternion.identity;
	/// <summary>
	/// sprayLocked and isSpraying step the spray sequence: both are false while aiming, only
	/// sprayLocked is true while waiting to fire, and both are true while Spray runs; Spray clears
	/// both.
	/// </summary>
	private System.Boolean sprayLocked = false;
	private System.Boolean isSpraying = false;
	private UnityEngine.Vector3 lockedPlayerPos = UnityEngine.Vector3.zero;
	/// <summary>
	/// Projectile created by Spray; Update moves it toward lockedPlayerPos whenever it is not null.
	/// </summary>
	private object newSprayAttack = null;
	public UnityEngine.Transform nozzleSpray;
	public UnityEngine.Transform mainBeam;
	private object nozzleSprayEmitter;
	private object mainBeamEmitter;
	public UnityEngine.Transform damage1Spray;
	public UnityEngine.Transform damage2Spray;
	private object damage1SprayEmitter;
	private object damage2SprayEmitter;
	/// <summary>
	/// Starts at 30; TakeDamage reacts only when it equals exactly 20 or 10, and Update removes the
	/// boss once it is 0 or below.
	/// </summary>
	private int bossHP = 30;
	private AIAnimationBoss bossAnimation = null;
	private UnityEngine.GameObject sphere = null;
	private BossEnemies bossEnemies = null;
	private UnityEngine.GameObject ragdollBug = null;
	public UnityEngine.Material bossDamage1;
	public UnityEngine.Material bossDamage2;
	public bool hardcore = false;
	/// <summary>
	/// Multiplier for wave sizes: 2 in hardcore mode, and set to 1 in Awake otherwise.
	/// </summary>
	private int hardcoreEnemies = 2;
	
	public void Awake()
	{
		thisTransform = transform;
		controller = ((UnityEngine.CharacterController)(GetComponent("CharacterController")));
		bossAnimation = ((AIAnimationBoss)(GetComponent("AIAnimationBoss")));
		// Needs objects named _BossEnemies and MainCharacter in the scene, because GameObject.Find
		// returns null when no such object exists.
		bossEnemies = ((BossEnemies)(UnityEngine.GameObject.Find("_BossEnemies").GetComponent("BossEnemies")));
		target = UnityEngine.GameObject.Find("MainCharacter").transform;
		playerController = ((UnityEngine.CharacterController)(UnityEngine.GameObject.Find("MainCharacter").GetComponent("CharacterController")));
		nozzleSprayEmitter = nozzleSpray.GetComponent("ParticleEmitter");
		mainBeamEmitter = mainBeam.GetComponent("ParticleEmitter");
		damage1SprayEmitter = damage1Spray.GetComponent("ParticleEmitter");
		damage2SprayEmitter = damage2Spray.GetComponent("ParticleEmitter");
		if (!hardcore)
		{
			hardcoreEnemies = 1;
		}
	}
	
	public void Update()
	{
		// Checked first each frame; RagDoll destroys this object, so the rest of this frame still
		// runs but no later frame does.
		if (bossHP <= 0)
		{
			GameManager.bossDead = true;
			RagDoll();
		}
		playerGrounded = playerController.isGrounded;
		if (GameManager.playerKilled)
		{
			PlayerClose = false;
		}
		if (!RuntimeServices.EqualityOperator(newSprayAttack, null))
		{
			// Each frame moves the projectile by deltaTime*4 of the remaining distance to the
			// locked point, so it eases in. At 60 fps that is about 6.7% per frame, and it slows
			// as it nears.
			UnityEngine.Vector3 lerpPosition = UnityEngine.Vector3.Lerp(((UnityEngine.Vector3)(RuntimeServices.GetProperty(RuntimeServices.GetProperty(newSprayAttack, "transform"), "position"))), lockedPlayerPos, UnityEngine.Time.deltaTime * 4f);
			object o = RuntimeServices.GetProperty(newSprayAttack, "transform");
			RuntimeServices.SetProperty(o, "position", lerpPosition);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(newSprayAttack, "transform", o) });
		}
		if (PlayerClose)
		{
			relativePos = target.position - thisTransform.position;
			rotation = UnityEngine.Quaternion.LookRotation(relativePos);
			thisTransform.rotation = rotation;
			thisTransform.rotation = UnityEngine.Quaternion.Slerp(thisTransform.rotation, UnityEngine.Quaternion.LookRotation(relativePos), rotationSpeed * UnityEngine.Time.deltaTime);
			// Zeroes pitch and roll so the boss only turns about its vertical axis, even when it
			// and the player stand at different heights.
			thisTransform.eulerAngles = new UnityEngine.Vector3(0, thisTransform.eulerAngles.y, 0);
			hitTimer += UnityEngine.Time.deltaTime;
			// With Rate 1, the player takes 20 damage once hitTimer passes one second, and then
			// the count restarts.
			if (hitTimer > Rate)
			{
				UnityScript.Lang.UnityRuntimeServices.Invoke(target.GetComponent("PlatformerController"), "TakeDamage", new object[] { 20 }, typeof(UnityEngine.MonoBehaviour));
				hitTimer = 0f;
			}
		}
		else
		{
			if (!PlayerClose && SprayAttack == true)
			{
				// Aiming phase: the timer only counts while the player is on the ground, so a
				// jumping player delays the lock.
				if (!sprayLocked && playerGrounded)
				{
					relativePos = target.position - thisTransform.position;
					rotation = UnityEngine.Quaternion.LookRotation(relativePos);
					thisTransform.rotation = rotation;
					thisTransform.rotation = UnityEngine.Quaternion.Slerp(thisTransform.rotation, UnityEngine.Quaternion.LookRotation(relativePos), rotationSpeed * UnityEngine.Time.deltaTime);
					thisTransform.eulerAngles = new UnityEngine.Vector3(0, thisTransform.eulerAngles.y, 0);
					waitTimer += UnityEngine.Time.deltaTime;
					// After more than 3 seconds of grounded aiming, the target point is frozen at
					// the player's position and the nozzle starts emitting.
					if (waitTimer > 3)
					{
						sprayLocked = true;
						lockedPlayerPos = target.position;
						RuntimeServices.SetProperty(nozzleSprayEmitter, "emit", true);
						waitTimer = 0;
					}
				}
				else
				{
					// Locked phase: waits a further 4 seconds and then fires once; isSpraying
					// keeps a second Spray from starting while one runs.
					if (sprayLocked && !isSpraying)
					{
						lockTimer += UnityEngine.Time.deltaTime;
						if (lockTimer > 4)
						{
							isSpraying = true;
							lockTimer = 0;
							StartCoroutine_Auto(Spray());
						}
					}
				}
			}
			else
			{
				// Outside both zones the boss keeps turning toward the player unless an attack
				// animation is playing. hitTimer is reset here, so the first melee hit after the
				// player comes close takes a full Rate.
				if (bossAnimation.isAttackAnim == false)
				{
					relativePos = target.position - thisTransform.position;
					rotation = UnityEngine.Quaternion.LookRotation(relativePos);
					thisTransform.rotation = rotation;
					thisTransform.rotation = UnityEngine.Quaternion.Slerp(thisTransform.rotation, UnityEngine.Quaternion.LookRotation(relativePos), rotationSpeed * UnityEngine.Time.deltaTime);
					thisTransform.eulerAngles = new UnityEngine.Vector3(0, thisTransform.eulerAngles.y, 0);
					hitTimer = 0f;
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the hurt animation, then checks the new HP. From 30 with hits of 10, the first hit
	/// gives 20: first damage material, damage1 spray, and 6 or 12 enemies. The second hit gives
	/// 10: second material, damage2 spray, and 10 or 20 enemies. A hit that skips past 20 or 10
	/// triggers neither stage.
	/// </summary>
	public void TakeDamage(int damage)
	{
		bossAnimation.StartCoroutine_Auto(bossAnimation.TakeDamage());
		bossHP = (bossHP - damage);
		if (bossHP == 20)
		{
			ChangeMaterial(bossDamage1, transform);
			RuntimeServices.SetProperty(damage1SprayEmitter, "emit", true);
			bossEnemies.StartCoroutine_Auto(bossEnemies.SpawnEnemies((6 * hardcoreEnemies)));
		}
		else
		{
			if (bossHP == 10)
			{
				ChangeMaterial(bossDamage2, transform);
				RuntimeServices.SetProperty(damage2SprayEmitter, "emit", true);
				bossEnemies.StartCoroutine_Auto(bossEnemies.SpawnEnemies((10 * hardcoreEnemies)));
			}
		}
	}
	
	/// <summary>
	/// Walks the hierarchy depth-first from part and gives mat to each renderer that has no
	/// particle emitter, so particle effects under the boss keep their own materials.
	/// </summary>
	public void ChangeMaterial(UnityEngine.Material mat, UnityEngine.Transform part)
	{
		if (part.renderer && !part.particleEmitter)
		{
			part.renderer.material = mat;
		}
		System.Collections.IEnumerator iterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(part.transform);
		while (iterator.MoveNext())
		{
			UnityEngine.Transform child;
			child = ((UnityEngine.Transform)(RuntimeServices.Coerce(iterator.Current, typeof(UnityEngine.Transform))));
			ChangeMaterial(mat, child);
			UnityScript.Lang.UnityRuntimeServices.Update(iterator, child);
		}
	}
	
	/// <summary>
	/// Started by Update after the lock delay. It spawns the projectile at the boss and turns on
	/// the main beam for 3 seconds. Then it destroys the projectile, stops the beam and the nozzle,
	/// and clears both flags so aiming can begin again.
	/// </summary>
	public System.Collections.IEnumerator Spray()
	{
		newSprayAttack = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("_Prefabs/SprayAttack"), thisTransform.position, UnityEngine.Quaternion.identity);
		RuntimeServices.SetProperty(mainBeamEmitter, "emit", true);
		yield return new UnityEngine.WaitForSeconds(3);
		UnityEngine.Object.Destroy((UnityEngine.Object)newSprayAttack);
		RuntimeServices.SetProperty(mainBeamEmitter, "emit", false);
		RuntimeServices.SetProperty(nozzleSprayEmitter, "emit", false);
		isSpraying = false;
		sprayLocked = false;
	}
	
	/// <summary>
	/// Spawns the ragdoll prefab at the boss's position and rotation, calls its Death method, then
	/// destroys the boss.
	/// </summary>
	public void RagDoll()
	{
		ragdollBug = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("_Prefabs/BugBoss_ragdoll_prefab"), thisTransform.position, thisTransform.rotation)));
		UnityScript.Lang.UnityRuntimeServices.Invoke(ragdollBug.GetComponent("Ragdoll"), "Death", new object[] {  }, typeof(UnityEngine.MonoBehaviour));
		UnityEngine.Object.Destroy(gameObject);
	}
	
	/// <summary>
	/// A Player-tagged collider entering the boss's own trigger switches Update to melee, and
	/// leaving clears the flag again.
	/// </summary>
	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			PlayerClose = true;
		}
	}
	
	public void OnTriggerExit(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			PlayerClose = false;
		}
	}
	
	public void Main()
	{
	}
}
