/*
 * Turns a thrown seed into an attack plant where it lands. Awake finds the GroundAim component on
 * ProjectorParent, and its staticAimAttack object is destroyed whenever the seed is resolved.
 * OnCollisionEnter runs as a coroutine. The first hit on ground, stone, wood or bale surfaces
 * spawns the plant and starts its Grow coroutine. Ground, stone and wood hits also spawn a
 * surface-specific debris effect, fire its Detonator and remove it after a second. Any other
 * collision waits five seconds, then removes staticAimAttack and the seed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AttackSeedOne : MonoBehaviour
{
    private Transform thisTransform;
    private GameObject newAttackPlantOne = null;
    private GameObject newSprayDebris = null;
    private bool isActive = true;
    private GameObject aim = null;
    private GroundAim aimScript;

    public void Awake()
    {
    thisTransform = transform;
    aim = GameObject.Find("ProjectorParent");
    aimScript = (GroundAim)aim.GetComponent("GroundAim");
    }
    
	public IEnumerator OnCollisionEnter(Collision other)
    {
			// The instantiated plant runs its Start blast at the seed's contact point, while the
			// Grow coroutine started here waits two seconds before shrinking it.
			if (isActive && other.gameObject.tag == "Ground")
			{
				// isActive is cleared first, so collisions during the one-second Destroy delay
				// fall through to the else branch and spawn no more plants.
				isActive = false;
				//Grow Plant
				newAttackPlantOne = (GameObject)Instantiate(Resources.Load("_Prefabs/AttackPlantOne_prefab"), thisTransform.position, Quaternion.identity);
                ((AttackPlantOne)newAttackPlantOne.GetComponent("AttackPlantOne")).StartCoroutine("Grow");
                //Explosion Particle Effect
                newSprayDebris = (GameObject)Instantiate(Resources.Load("_Prefabs/SprayDebrisTileSlate_prefab"), thisTransform.position, Quaternion.identity);
                ((Detonator)newSprayDebris.GetComponent("Detonator")).Explode();
                Destroy(newSprayDebris, 1);
                //Destroy Seed, then aim attack
                Destroy(aimScript.staticAimAttack);
                Destroy(this.gameObject, 1);
        	}
			else if (isActive && other.gameObject.tag == "Stone")
			{
				isActive = false;
				//Grow Plant
				newAttackPlantOne = (GameObject)Instantiate(Resources.Load("_Prefabs/AttackPlantOne_prefab"), thisTransform.position, Quaternion.identity);
                ((AttackPlantOne)newAttackPlantOne.GetComponent("AttackPlantOne")).StartCoroutine("Grow");
                //Explosion Particle Effect
                newSprayDebris = (GameObject)Instantiate(Resources.Load("_Prefabs/SprayDebrisStoneSlate_prefab"), thisTransform.position, Quaternion.identity);
                ((Detonator)newSprayDebris.GetComponent("Detonator")).Explode();
                Destroy(newSprayDebris, 1);
                //Destroy Seed, then aim attack
                Destroy(aimScript.staticAimAttack);
                Destroy(this.gameObject, 1);
        	}
			else if (isActive && (other.gameObject.tag == "Wood" || other.gameObject.name == "WoodSlate(Clone)")) 
			{
				isActive = false;
				//Grow Plant
				newAttackPlantOne = (GameObject)Instantiate(Resources.Load("_Prefabs/AttackPlantOne_prefab"), thisTransform.position, Quaternion.identity);
                ((AttackPlantOne)newAttackPlantOne.GetComponent("AttackPlantOne")).StartCoroutine("Grow");
                //Explosion Particle Effect
                newSprayDebris = (GameObject)Instantiate(Resources.Load("_Prefabs/SprayDebrisWoodSlate_prefab"), thisTransform.position, Quaternion.identity);
                ((Detonator)newSprayDebris.GetComponent("Detonator")).Explode();
                Destroy(newSprayDebris, 1);
                //Destroy Seed, then aim attack
                Destroy(aimScript.staticAimAttack);
                Destroy(this.gameObject, 1);
        	}
            else if (isActive && other.gameObject.tag == "Bale") 
            {
                // Bale surfaces grow the plant but spawn no debris effect.
                isActive = false;
                //Grow Plant
                newAttackPlantOne = (GameObject)Instantiate(Resources.Load("_Prefabs/AttackPlantOne_prefab"), thisTransform.position, Quaternion.identity);
                ((AttackPlantOne)newAttackPlantOne.GetComponent("AttackPlantOne")).StartCoroutine("Grow");
                //Destroy Seed, then aim attack
                Destroy(aimScript.staticAimAttack);
                Destroy(this.gameObject, 1);
            }
            else if (isActive && other.gameObject.tag == "Bale2") 
            {
                isActive = false;
                //Grow Plant
                newAttackPlantOne = (GameObject)Instantiate(Resources.Load("_Prefabs/AttackPlantOne_prefab"), thisTransform.position, Quaternion.identity);
                ((AttackPlantOne)newAttackPlantOne.GetComponent("AttackPlantOne")).StartCoroutine("Grow");
                //Destroy Seed, then aim attack
                Destroy(aimScript.staticAimAttack);
                Destroy(this.gameObject, 1);
            }
else
	{
	// Every non-matching collision starts its own five-second wait, including collisions after the
	// seed has landed. Destroying the seed also stops any wait still pending.
	yield return new WaitForSeconds(5);
	Destroy(aimScript.staticAimAttack);
	Destroy(this.gameObject);
	}
    }

    public void Main()
    {

    }
}
