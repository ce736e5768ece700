/*
 * Plays a death sound at a random pitch and volume, picks one of three cases from the GameObject's
 * name, spawns death effects and then destroys the GameObject. Death runs as a coroutine and waits
 * before and between effects. InstantDeath runs the same steps without waiting, and in its third
 * case it only plays the sound. Both need an AudioSource on the object and a scene object named
 * SlimeReference, whose height sets where the ground slime appears.
 */
using UnityEngine;
[System.Serializable]
public class Ragdoll : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake, so Death and InstantDeath can be called any time after Awake.
	/// </summary>
	private Transform thisTransform;
	private bool bugMedium = false;
	private bool bugSmall = false;
	private bool bugBig = false;
	private Transform ground;
	private Vector3 groundPos = Vector3.zero;
	private GameObject inst = null;
	public AudioClip critterDeathMedium;
	public AudioClip critterDeathSmall;
	public AudioClip critterDeathBig;
	/// <summary>
	/// Spread on each side of 1, so Random.Range gives values from 0.5 to 1.5 for both pitch and
	/// volume.
	/// </summary>
	private float soundEffectPitchRandomness = 0.5f;
	private float soundEffectVolumeRandomness = 0.5f;
	public void  Awake (){
		thisTransform = transform;
	}
	public void  Start (){
	}
	/// <summary>
	/// Unity only runs this in steps if it is started with StartCoroutine, because it yields
	/// WaitForSeconds.
	/// </summary>
	public System.Collections.IEnumerator  Death (){
		audio.pitch = Random.Range(1 - soundEffectPitchRandomness,(1 + soundEffectPitchRandomness));
		audio.volume = Random.Range(1 - soundEffectVolumeRandomness,(1 + soundEffectVolumeRandomness));
		ground = GameObject.Find("SlimeReference").transform;
		// Names of spawned clones end in "(Clone)", so the match depends on the exact prefab name.
		// Any other name falls to the third case.
		if(thisTransform.gameObject.name == "Bug_ragdoll_prefab(Clone)"){
			bugMedium = true;
			audio.PlayOneShot(critterDeathMedium);
		}

		else if(thisTransform.gameObject.name == "BugSmall_ragdoll_prefab(Clone)"){
			bugSmall = true;
			audio.PlayOneShot(critterDeathSmall);
		}

		else{
			bugBig = true;
			// Replaces the random pitch, so the third case always plays at 0.5. Its volume stays
			// random.
			audio.pitch = 0.5f;
			audio.PlayOneShot(critterDeathBig);
		}

		// Only an object named exactly "BugBoss_prefab" skips this 3 second wait. Every other
		// object waits first.
		if(thisTransform.gameObject.name != "BugBoss_prefab"){
			yield return new WaitForSeconds(3);
		}

		if(bugMedium == true){
			// Takes x and z from the enemy and y from SlimeReference. An enemy at (4, 2, 7) over a
			// reference at height 0 gives (4, 0, 7).
			groundPos = new Vector3(thisTransform.position.x,ground.position.y,thisTransform.position.z);
			Object.Instantiate(Resources.Load("_Prefabs/enemyDeathParticle_prefab"),thisTransform.position,thisTransform.rotation);
			Object.Instantiate(Resources.Load("_Prefabs/Enemy_death_slime_ground"),groundPos,thisTransform.rotation);
		}

		else if(bugSmall == true){
			groundPos = new Vector3(thisTransform.position.x,ground.position.y,thisTransform.position.z);
			Object.Instantiate(Resources.Load("_Prefabs/enemyDeathParticle_prefab"),thisTransform.position,thisTransform.rotation);
			Object.Instantiate(Resources.Load("_Prefabs/Enemy_death_slime_ground"),groundPos,thisTransform.rotation);
		}

		else{
			// The delays add up, so the final burst comes 6.3 seconds after the call and Destroy
			// at 6.4. A boss skips the first 3 seconds.
			yield return new WaitForSeconds(0.4f);
			Object.Instantiate(Resources.Load("_Prefabs/enemyDeathParticle_prefab"),thisTransform.position + new Vector3(-1,0.6f,1),thisTransform.rotation);
			yield return new WaitForSeconds(0.3f);
			Object.Instantiate(Resources.Load("_Prefabs/enemyDeathParticle_prefab"),thisTransform.position + new Vector3(0,1,0),thisTransform.rotation);
			yield return new WaitForSeconds(0.8f);
			Object.Instantiate(Resources.Load("_Prefabs/enemyDeathParticle_prefab"),thisTransform.position + new Vector3(1,0.3f,-1),thisTransform.rotation);
			yield return new WaitForSeconds(1.8f);
			// The last step repeats the three earlier offsets all at once, together with
			// BigEnemyDeath_prefab.
			Object.Instantiate(Resources.Load("_Prefabs/BigEnemyDeath_prefab"),thisTransform.position,thisTransform.rotation);
			Object.Instantiate(Resources.Load("_Prefabs/enemyDeathParticle_prefab"),thisTransform.position + new Vector3(-1,0.6f,1),thisTransform.rotation);
			Object.Instantiate(Resources.Load("_Prefabs/enemyDeathParticle_prefab"),thisTransform.position + new Vector3(0,1,0),thisTransform.rotation);
			Object.Instantiate(Resources.Load("_Prefabs/enemyDeathParticle_prefab"),thisTransform.position + new Vector3(1,0.3f,-1),thisTransform.rotation);
			yield return new WaitForSeconds(0.1f);
		}

		// Stops this coroutine along with the GameObject.
		Object.Destroy(gameObject);
	}
	public void  InstantDeath (){
		audio.pitch = Random.Range(1 - soundEffectPitchRandomness,(1 + soundEffectPitchRandomness));
		audio.volume = Random.Range(1 - soundEffectVolumeRandomness,(1 + soundEffectVolumeRandomness));
		ground = GameObject.Find("SlimeReference").transform;
		if(thisTransform.gameObject.name == "Bug_ragdoll_prefab(Clone)"){
			bugMedium = true;
			audio.PlayOneShot(critterDeathMedium);
		}

		else if(thisTransform.gameObject.name == "BugSmall_ragdoll_prefab(Clone)"){
			bugSmall = true;
			audio.PlayOneShot(critterDeathSmall);
		}

		else{
			bugBig = true;
			audio.pitch = 0.5f;
			audio.PlayOneShot(critterDeathBig);
		}

		if(bugMedium == true){
			groundPos = new Vector3(thisTransform.position.x,ground.position.y,thisTransform.position.z);
			Object.Instantiate(Resources.Load("_Prefabs/enemyDeathParticle_prefab"),thisTransform.position,thisTransform.rotation);
			Object.Instantiate(Resources.Load("_Prefabs/Enemy_death_slime_ground"),groundPos,thisTransform.rotation);
		}

		else if(bugSmall == true){
			groundPos = new Vector3(thisTransform.position.x,ground.position.y,thisTransform.position.z);
			Object.Instantiate(Resources.Load("_Prefabs/enemyDeathParticle_prefab"),thisTransform.position,thisTransform.rotation);
			Object.Instantiate(Resources.Load("_Prefabs/Enemy_death_slime_ground"),groundPos,thisTransform.rotation);
		}

		// Runs right after the sound starts, in the same frame.
		Object.Destroy(gameObject);
	}
	public void  Main (){
	}
}
