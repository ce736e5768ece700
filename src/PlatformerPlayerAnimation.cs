/*
 * Drives the player's legacy Animation component from the state of the PlatformerController on the
 * same object. Start sets each clip's layer, wrap mode and speed, so actions on higher layers,
 * such as dodge (5) or eatLeaf (4), override the run and idle loop on the base layer. Update polls
 * the controller every frame to start the eating and throwing coroutines and to pick run or idle
 * while grounded. Outside code calls DidJump, DidLand, Drown and TakeDamage for one-off clips.
 * Each coroutine locks player control for a timed sequence and writes back to controller fields.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlatformerPlayerAnimation : MonoBehaviour
{
	public float walkAnimationSpeedModifier = 2.5f;
	public float runAnimationSpeedModifier = 1.5f;
	public float jumpAnimationSpeedModifier = 2.0f;
	public float jumpLandAnimationSpeedModifier = 3.0f;
	/// <summary>
	/// Hang time under this many seconds still counts as grounded in Update, so at 0.05 a brief hop
	/// keeps showing run or idle.
	/// </summary>
	public float hangTimeUntilFallingAnimation = 0.05f;

	private bool jumping = false;
	
	public PlatformerController controller;
	public ThrowSeed throwSeed;
	
	/// <summary>
	/// Stays true for the whole EatLeaf sequence, so Update starts only one eating coroutine at a
	/// time.
	/// </summary>
	private bool animEatingLeaf = false;

	public AudioClip eatSound;
	public AudioClip healthSound;
	
	public void Start ()
	{
		controller = GetComponent<PlatformerController>();
		throwSeed = GetComponent<ThrowSeed>();
		
		animation.Stop ();
		// Loop is the default for clips without their own mode below, so run and idle repeat.
		animation.wrapMode = WrapMode.Loop;

		var temp = animation["dodge"];
		temp.layer = 5;
		temp.wrapMode = WrapMode.ClampForever;
		temp.speed = 1.2f;
		
		temp = animation["eatLeaf"];
		temp.layer = 4;
		temp.wrapMode = WrapMode.ClampForever;
		temp.speed = 2;
		
		temp = animation["takeDamage"];
		temp.layer = 3;
		temp.wrapMode = WrapMode.ClampForever;
		temp.speed *= 0.7f;

		animation["drown"].layer = 5;
		
		animation["throwSeed"].layer = 2;
		animation["throwSeed"].wrapMode = WrapMode.ClampForever;
		
		// The three jump clips share layer 1, which sits above the base layer where run and idle
		// play.
		var takeoffLayer = 1;
		
		var an = animation["jump"];
		an.layer = takeoffLayer;
		an.speed *= jumpAnimationSpeedModifier;
		an.wrapMode = WrapMode.ClampForever;
		
		an = animation["jumpFall"];
		an.layer = takeoffLayer;
		an.wrapMode = WrapMode.PingPong;
		
		an = animation["jumpLand"];
		an.layer = takeoffLayer;
		an.speed *= jumpLandAnimationSpeedModifier;
		an.wrapMode = WrapMode.ClampForever;
		
		an = animation["run"];
		an.speed *= runAnimationSpeedModifier;	
	}
	
	public void Update ()
	{
		if (controller.EatingLeaf() && !animEatingLeaf)
			StartCoroutine(EatLeaf());
		// ThrowingSeed clears this flag at once, so each request starts a single coroutine.
		if (controller.throwingSeed)
			StartCoroutine(ThrowingSeed());
		if (controller.GetHangTime() < hangTimeUntilFallingAnimation) {
			if (controller.IsMoving())
				animation.CrossFade("run");
			else
				animation.CrossFade("idle");
		}
	}
	
	public void DidJump ()
	{
	    animation.Play("jump");
	    // jumpFall PingPongs after the takeoff clip until DidLand stops it.
	    animation.PlayQueued("jumpFall");
	}
	
	public void DidLand ()
	{
	    animation.Stop("jumpFall");
	    animation.Play("jumpLand");
	    // Blending jumpLand toward weight 0 fades it out right after it starts, so the landing
	    // only briefly mixes over the base layer.
	    animation.Blend("jumpLand", 0);
	}
	
	public IEnumerator ThrowingSeed() 
	{
		controller.SetControllable(false);
		controller.throwingSeed = false;
		
		animation.CrossFade("throwSeed", 0.1f);
		yield return new WaitForSeconds(0.7f);
		
		controller.SetControllable(true);
	}
	
	public void Drown () 
	{
		animation.CrossFade("drown");
	}
	
	public void StopDrown () 
	{
		animation.Stop("drown");
	}
	
	public void TakeDamage ()
	{
		animation.Play("takeDamage");
	}

	public IEnumerator EatLeaf (){
		controller.SetControllable(false);
		animEatingLeaf = true;
		
		animation.CrossFade("eatLeaf");
		yield return new WaitForSeconds(0.6f);
		
		// One leaf is used per meal; HP is then set to 100 rather than added to, about 3 seconds
		// into the sequence.
		controller.treeLeaves -= 1;
		audio.PlayOneShot(eatSound);
		yield return new WaitForSeconds(1.2f);
		
		controller.playerHP = 100;
		audio.PlayOneShot(healthSound);
		yield return new WaitForSeconds(1.2f);
		
		controller.HasEatenLeaf();
		animEatingLeaf = false;
		
		controller.SetControllable(true);
	}
	
	/// <summary>
	/// Control returns after 0.4 s, but godMode lasts 0.4 + 2.2 = 2.6 s in total.
	/// </summary>
	public IEnumerator Dodge ()
	{
		controller.SetControllable(false);
		controller.godMode = true;
		
		animation.CrossFade("dodge");		
		yield return new WaitForSeconds(0.4f);

		controller.dodge = false;
		
		controller.SetControllable(true);
		
		yield return new WaitForSeconds(2.2f);

		controller.godMode = false;
	}

}
