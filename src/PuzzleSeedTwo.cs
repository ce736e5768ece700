/*
 * A thrown seed that reacts when it enters a trigger. Water spawns a PuzzlePlantTwo, and
 * WaterMoving spawns the physics variant instead. Either case removes the seed and the GroundAim
 * marker, and any other trigger waits five seconds before removing both.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PuzzleSeedTwo : MonoBehaviour
{
    Transform thisTransform;
    GameObject newPuzzlePlantTwo = null;
	bool isActive = true;
	
	GameObject aim = null;
	GroundAim aimScript;

	public void Awake (){
		thisTransform = transform;
		
		aim = GameObject.Find("ProjectorParent");
		aimScript = aim.GetComponent<GroundAim>();
	}

	public IEnumerator OnTriggerEnter(Collider other) {
		// isActive keeps a second trigger in the same frame from spawning again before Destroy
		// takes effect.
		if (isActive && other.gameObject.tag == "Water"){
			isActive = false;
			
			// The plant takes the seed's x and z and the water object's y, so it sits at the
			// water's height.
			newPuzzlePlantTwo = (GameObject)Instantiate(Resources.Load("_Prefabs/PuzzlePlantTwo_prefab"), new Vector3(thisTransform.position.x, other.transform.position.y, thisTransform.position.z), Quaternion.identity);
			
			// Destroy the aim object
			Destroy(aimScript.staticAimPuzzleTwo);
			
			Destroy(gameObject);
		}
		else if (isActive && other.gameObject.tag == "WaterMoving"){
			isActive = false;
			
			Instantiate(Resources.Load("_Prefabs/PuzzlePlantTwoPhysics_prefab"), new Vector3(thisTransform.position.x, other.transform.position.y, thisTransform.position.z), Quaternion.identity);
			
			// Destroy the aim object
			Destroy(aimScript.staticAimPuzzleTwo);
			
			Destroy(gameObject);
		}
		else{
			// Non-water triggers, or any trigger after activation, fall through to this timed
			// cleanup.
			yield return new WaitForSeconds(5);
			
			Destroy(aimScript.staticAimPuzzleTwo);
			Destroy(gameObject);
		}
	}
}
