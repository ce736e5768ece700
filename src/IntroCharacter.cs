/*
 * On its first Update, starts one throw sequence. The character plays a throw animation with idle
 * queued after it. After 0.7 s, a prefab appears at a fixed world position, its Detonator
 * component is told to Explode by name, and its AttackPlantOne animation plays.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class IntroCharacter : MonoBehaviour
{
	private bool hasThrown = false;
	private GameObject seedLauncher;
	public float throwForce = 10;
	private object particleSys;

	public void Update()
	{
		if (!this.hasThrown)
		{
			// hasThrown ensures the coroutine is started only once.
			base.StartCoroutine(this.ThrowDelay("_Prefabs/IntroAttackPlantOne_prefab"));
			this.hasThrown = true;
		}
	}

	public IEnumerator ThrowDelay(string seedObject)
	{
		base.animation.Play("throwSeed");
		base.animation.PlayQueued("idle");
		yield return new WaitForSeconds(0.7f);
		GameObject loadedInstance = (GameObject) UnityEngine.Object.Instantiate(Resources.Load(seedObject), new Vector3(35, -115, 65), Quaternion.identity);
		// The instance is created at y −115 and then moved straight to y −42 before exploding.
		loadedInstance.transform.position = new Vector3(35, -42, 65);
		UnityScript.Lang.UnityRuntimeServices.Invoke(loadedInstance.GetComponent("Detonator"), "Explode", new object[0], typeof(MonoBehaviour));
		loadedInstance.animation.Play("AttackPlantOne");
	}

	public void Main()
	{
	}
}
