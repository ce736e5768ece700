/*
 * Drives a ground aiming marker for the player's throws. While a throw input is held, the marker
 * slides forward, drops onto the surface below it, and shows one of three child markers: water,
 * attack or beanstalk. The marker turns grey when the surface tag is not one that kind of throw
 * accepts. When the input is released, the last active marker leaves behind a placed prefab copy,
 * tinted to match, and the aim returns to its rest pose. Nothing happens until the intro is
 * skipped or finished and the game is running at normal time scale.
 */
using System;
using UnityEngine;

[Serializable]
public class GroundAim : MonoBehaviour
{
	/// <summary>
	/// Filled in Start by child index: 2 is water, 0 is attack, 1 is beanstalk. The child order in
	/// the hierarchy must match.
	/// </summary>
	public Transform aimChildWater;
	public Transform aimChildAttack;
	public Transform aimChildBeanstalk;
	/// <summary>
	/// Set on a mouse button press and cleared each time a marker is placed.
	/// </summary>
	public bool throwStartedR;
	public bool throwStartedL;
	/// <summary>
	/// Placed copies, one per throw kind. Each new placement destroys the previous copy of the same
	/// kind, so at most one of each exists.
	/// </summary>
	public GameObject staticAimPuzzleOne;
	public GameObject staticAimPuzzleTwo;
	public GameObject staticAimAttack;
	private GameObject mainChar;
	private PlatformerController playerScript;
	private GameObject introCam;
	private IntroCamera introScript;
	public Material battleMat;
	public Material battleMatGrey;
	public Material puzzle1Mat;
	public Material puzzle1MatGrey;
	public Material puzzle2Mat;
	public Material puzzle2MatGrey;
	/// <summary>
	/// These remember whether the marker was grey at release, so the placed copy gets the grey or
	/// the normal material to match. Each flag is cleared after use.
	/// </summary>
	private bool puzzle1Grey;
	private bool puzzle2Grey;
	private bool battleGrey;
	private float lastTriggerValue;

	public void Start()
	{
		this.aimChildWater = this.transform.GetChild(2);
		this.aimChildAttack = this.transform.GetChild(0);
		this.aimChildBeanstalk = this.transform.GetChild(1);
		// Start needs scene objects named MainCharacter and IntroCamera that carry the named
		// components.
		this.mainChar = GameObject.Find("MainCharacter");
		this.playerScript = (PlatformerController) this.mainChar.GetComponent("PlatformerController");
		this.introCam = GameObject.Find("IntroCamera");
		this.introScript = (IntroCamera) this.introCam.GetComponent("IntroCamera");
		this.aimChildWater.gameObject.SetActiveRecursively(false);
		this.aimChildAttack.gameObject.SetActiveRecursively(false);
		this.aimChildBeanstalk.gameObject.SetActiveRecursively(false);
	}

	public void Update()
	{
		// Aiming is blocked during the intro and whenever timeScale is not exactly 1, for example
		// while paused.
		if ((this.introScript.skipIntro || this.introScript.temple4Done) && (Time.timeScale == 1f))
        {
        // While dodging, all markers are hidden. Because of that, releasing the input afterwards
        // places nothing.
        if (this.playerScript.dodge)
		{
			this.aimChildWater.gameObject.SetActiveRecursively(false);
			this.aimChildAttack.gameObject.SetActiveRecursively(false);
			this.aimChildBeanstalk.gameObject.SetActiveRecursively(false);
		}
		else
		{
			// The water aim takes priority: right mouse or L-Trigger above 0.05, with
			// puzzlePlantOne off. Both sides of the or also require canThrow.
			if (((Input.GetButton("R-Mouse") && !this.playerScript.puzzlePlantOne) && this.playerScript.canThrow) || ((Input.GetAxis("L-Trigger") > 0.05f) && !this.playerScript.puzzlePlantOne) && this.playerScript.canThrow)
			{
				RaycastHit raycastHit = new RaycastHit();
				// The normal material is set every frame first. The raycast result below may then
				// override it with grey.
				this.ChangeMaterial(this.puzzle2Mat, this.aimChildWater);
				this.aimChildWater.gameObject.SetActiveRecursively(true);
				// The aim advances 5 units per second and is clamped to local z 5.05. From the
				// rest z of 0.55, it reaches the limit after (5.05 − 0.55) / 5 = 0.9 s.
				if (this.transform.localPosition.z < 5.05f)
				{
					this.transform.Translate((Vector3.forward * Time.deltaTime) * 5f);
					if (this.transform.localPosition.z > 5.05f)
					{
						Vector3 aimPos = this.transform.localPosition;
						aimPos.z = 5.05f;
						this.transform.localPosition = aimPos;
					}
				}
				// The ray is cast straight down for up to 100 units. The marker sits 0.001 above
				// the hit so it doesn't clip into the surface. On a miss, the height and grey flag
				// keep their previous values.
				if (Physics.Raycast(this.transform.position, -Vector3.up, out raycastHit, 100f))
				{
					Vector3 childPos = this.aimChildWater.position;
					childPos.y = raycastHit.point.y + 0.001f;
					this.aimChildWater.position = childPos;
					// Only surfaces tagged Water or WaterMoving count as valid targets for this
					// throw.
					if ((raycastHit.collider.tag != "Water") && (raycastHit.collider.tag != "WaterMoving"))
					{
						this.ChangeMaterial(this.puzzle2MatGrey, this.aimChildWater);
						this.puzzle2Grey = true;
					}
					else
					{
						this.puzzle2Grey = false;
					}
				}
			}
			else
			{
				// Checked only when the water condition fails, so holding both inputs gives the
				// water aim.
				if (((Input.GetButton("L-Mouse") && this.playerScript.canThrow) || ((Input.GetAxis("R-Trigger") < -0.05f) && this.playerScript.canThrow)))
				{
					RaycastHit raycastHit2 = new RaycastHit();
					this.ChangeMaterial(this.battleMat, this.aimChildAttack);
					this.aimChildAttack.gameObject.SetActiveRecursively(true);
					if (this.transform.localPosition.z < 5.05f)
					{
						this.transform.Translate((Vector3.forward * Time.deltaTime) * 5f);
						if (this.transform.localPosition.z > 5.05f)
						{
							Vector3 aimPos = this.transform.localPosition;
							aimPos.z = 5.05f;
							this.transform.localPosition = aimPos;
						}
					}
					if (Physics.Raycast(this.transform.position, -Vector3.up, out raycastHit2, 100f))
					{
						Vector3 childPos = this.aimChildAttack.position;
						childPos.y = raycastHit2.point.y + 0.001f;
						this.aimChildAttack.position = childPos;
						// The attack aim accepts ground-like surfaces, bales, enemies, the boss
						// and objects tagged Physics. Any other tag greys it.
						if ((((((((raycastHit2.collider.tag != "Ground") && (raycastHit2.collider.tag != "Wood")) && (raycastHit2.collider.tag != "Stone")) && ((raycastHit2.collider.tag != "Bale") && (raycastHit2.collider.tag != "Bale2"))) && (raycastHit2.collider.tag != "Enemy")) && (raycastHit2.collider.tag != "EnemyBoss")) && (raycastHit2.collider.tag != "Physics")))
						{
							this.ChangeMaterial(this.battleMatGrey, this.aimChildAttack);
							this.battleGrey = true;
						}
						else
						{
							this.battleGrey = false;
						}
					}
				}
				else
				{
					// This branch is reached only with puzzlePlantOne on, since the water branch
					// above handles the same inputs when it is off.
					if ((((Input.GetButton("R-Mouse") && this.playerScript.puzzlePlantOne) && this.playerScript.canThrow) || ((Input.GetAxis("L-Trigger") > 0.05f) && this.playerScript.puzzlePlantOne)) && this.playerScript.canThrow)
					{
						RaycastHit raycastHit3 = new RaycastHit();
						this.ChangeMaterial(this.puzzle1Mat, this.aimChildBeanstalk);
						this.aimChildBeanstalk.gameObject.SetActiveRecursively(true);
						if (this.transform.localPosition.z < 5.05f)
						{
							this.transform.Translate((Vector3.forward * Time.deltaTime) * 5f);
							if (this.transform.localPosition.z > 5.05f)
							{
								Vector3 aimPos = this.transform.localPosition;
								aimPos.z = 5.05f;
								this.transform.localPosition = aimPos;
							}
						}
						if (Physics.Raycast(this.transform.position, -Vector3.up, out raycastHit3, 100f))
						{
							Vector3 childPos = this.aimChildBeanstalk.position;
							childPos.y = raycastHit3.point.y + 0.001f;
							this.aimChildBeanstalk.position = childPos;
							// The beanstalk aim accepts Ground, Wood, Stone and Bale2 only.
							if (((((raycastHit3.collider.tag != "Ground") && (raycastHit3.collider.tag != "Wood")) && (raycastHit3.collider.tag != "Stone")) && (raycastHit3.collider.tag != "Bale2")))
							{
								this.ChangeMaterial(this.puzzle1MatGrey, this.aimChildBeanstalk);
								this.puzzle1Grey = true;
							}
							else
							{
								this.puzzle1Grey = false;
							}
						}
					}
					else
					{
						// With no input held, any marker still active from the last frame becomes
						// a placed copy. Markers are checked in the order water, attack,
						// beanstalk, so only one copy is placed per release.
						if (this.aimChildWater.gameObject.active)
						{
							UnityEngine.Object.Destroy(this.staticAimPuzzleTwo);
							this.staticAimPuzzleTwo = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("_Prefabs/bloom_lily"), this.aimChildWater.position, this.aimChildWater.rotation);
							this.throwStartedR = false;
							this.throwStartedL = false;
							// The copy's material follows the grey state recorded during aiming.
							if (this.puzzle2Grey)
							{
								this.ChangeMaterial(this.puzzle2MatGrey, this.staticAimPuzzleTwo.transform);
								this.puzzle2Grey = false;
							}
							else
							{
								this.ChangeMaterial(this.puzzle2Mat, this.staticAimPuzzleTwo.transform);
							}
						}
						else
						{
							if (this.aimChildAttack.gameObject.active)
							{
								UnityEngine.Object.Destroy(this.staticAimAttack);
								this.staticAimAttack = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("_Prefabs/bloom_battle"), this.aimChildAttack.position, this.aimChildAttack.rotation);
								this.throwStartedR = false;
								this.throwStartedL = false;
								if (this.battleGrey)
								{
									this.ChangeMaterial(this.battleMatGrey, this.staticAimAttack.transform);
									this.battleGrey = false;
								}
								else
								{
									this.ChangeMaterial(this.battleMat, this.staticAimAttack.transform);
								}
							}
							else
							{
								if (this.aimChildBeanstalk.gameObject.active)
								{
									UnityEngine.Object.Destroy(this.staticAimPuzzleOne);
									this.staticAimPuzzleOne = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("_Prefabs/bloom_beanstal"), this.aimChildBeanstalk.position, this.aimChildBeanstalk.rotation);
									this.throwStartedR = false;
									this.throwStartedL = false;
									if (this.puzzle1Grey)
									{
										this.ChangeMaterial(this.puzzle1MatGrey, this.staticAimPuzzleOne.transform);
										this.puzzle1Grey = false;
									}
									else
									{
										this.ChangeMaterial(this.puzzle1Mat, this.staticAimPuzzleOne.transform);
									}
								}
							}
						}
						// This runs on every frame with no input held: the aim returns to its rest
						// pose and all markers are hidden.
						this.transform.localPosition = new Vector3(0f, 2f, 0.55f);
						this.aimChildWater.gameObject.SetActiveRecursively(false);
						this.aimChildAttack.gameObject.SetActiveRecursively(false);
						this.aimChildBeanstalk.gameObject.SetActiveRecursively(false);
					}
				}
			}
			// Right mouse is checked first, so if both buttons are pressed in the same frame, only
			// throwStartedR is set.
			if (Input.GetButtonDown("R-Mouse"))
			{
				this.throwStartedR = true;
			}
			else
			{
				if (Input.GetButtonDown("L-Mouse"))
				{
					this.throwStartedL = true;
				}
			}
			this.lastTriggerValue = Input.GetAxis("L-Trigger");
		}
        }
	}

	/// <summary>
	/// Assigns mat to this transform's renderer, if it has one, and then recurses through every
	/// descendant depth-first. A whole marker hierarchy therefore changes together.
	/// </summary>
	public void ChangeMaterial(Material mat, Transform other)
	{
		if (other.renderer)
		{
			other.renderer.material = mat;
		}
        // Enumerating a Transform yields its direct children. The recursion reaches deeper levels.
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(other.transform);
        while (enumerator.MoveNext())
        {
            Transform item = (Transform) Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
            this.ChangeMaterial(mat, item);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
        }
	}

	public void Main()
	{
	}
}
