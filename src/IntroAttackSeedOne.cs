/*
 * A ground-tagged collision spawns a plant prefab at the seed's cached position, starts its growth
 * coroutine, found by reflection, on the plant and schedules the seed's removal.
 */
using UnityEngine;

[System.Serializable]
public class IntroAttackSeedOne : MonoBehaviour {

	private Transform thisTransform;
	private GameObject newAttackPlantOne = null;
	private GameObject newSprayDebris = null;
	
	// Only react to the first ground contact.
	bool isActive = true;
	
	public void Awake() {
		thisTransform = transform;
	}
	
	public void OnCollisionEnter (Collision other) {
		if (isActive == true && other.gameObject.tag == "Ground") {
			// Cleared before spawning, so further contacts during the one-second delay spawn no
			// more plants.
			isActive = false;
			
			// Spawn and grow Intro Attack Plant 1
			newAttackPlantOne = (GameObject)Instantiate(Resources.Load("_Prefabs/IntroAttackPlantOne_prefab"), 
			                                            thisTransform.position, 
			                                            Quaternion.identity);
			Component attackPlant = newAttackPlantOne.GetComponent("AttackPlantOne");
			// Grow is looked up by name and called with no arguments on the component found by its
			// type name; the coroutine it returns is started on the plant.
			((MonoBehaviour)attackPlant).StartCoroutine((System.Collections.IEnumerator)attackPlant.GetType().GetMethod("Grow").Invoke(attackPlant, null));
			
			// Destroy the seed.
			Destroy (this.gameObject, 1);
		}
	}
	
	public void Main() {
	}
}
