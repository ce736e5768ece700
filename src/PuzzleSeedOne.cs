/*
 * A thrown seed that, on its first collision with a surface tagged Ground, Wood, Stone or Bale2,
 * spawns a PuzzlePlantOne half a unit below itself and starts its growth coroutine. It then
 * removes itself and the aim marker held by the scene's GroundAim. Any other collision waits five
 * seconds, then removes both.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PuzzleSeedOne : MonoBehaviour
{
    Transform thisTransform;
    GameObject newPuzzlePlantOne = null;
	bool isActive = true;
	
	GameObject aim = null;
	GroundAim aimScript;

	public void Awake (){
		thisTransform = transform;
		
		aim = GameObject.Find("ProjectorParent");
		// Needs an object named ProjectorParent that carries GroundAim.
		aimScript = aim.GetComponent<GroundAim>();
	}

	public IEnumerator OnCollisionEnter(Collision other) {
		// isActive stops a second contact from spawning another plant before the deferred Destroy
		// takes effect.
		if (isActive && (other.gameObject.tag == "Ground" || other.gameObject.tag == "Wood" || other.gameObject.tag == "Stone" || other.gameObject.tag == "Bale2")){
			isActive = false;
			
			newPuzzlePlantOne = (GameObject)Instantiate(Resources.Load("_Prefabs/PuzzlePlantOne_prefab"), thisTransform.position-new Vector3(0, 0.5f, 0), Quaternion.identity);
			
			PuzzlePlantOne plant = newPuzzlePlantOne.GetComponent<PuzzlePlantOne>();
			// The coroutine runs on the plant, so it continues after the seed is destroyed.
			plant.StartCoroutine(plant.Grow());
			
			// Destroy the aim object
			Destroy(aimScript.staticAimPuzzleOne);
			
			Destroy(gameObject);
		}
		else{
			// Each non-matching collision starts its own five-second wait.
			yield return new WaitForSeconds(5);
			
			Destroy(aimScript.staticAimPuzzleOne);
			Destroy(gameObject);
		}
	}
}
