/*
 * Makes a spawned plant act as an explosion on its first frame and shrink away later. Start
 * gathers colliders within 5 units: a non-trigger big bug loses 50 HP, any other non-trigger enemy
 * dies as a ragdoll and GameManager's per-level active and dead counts change, and the boss takes
 * 10 damage. A second sweep pushes ragdolls and physics props, knocks the main door loose, starts
 * the broken-pillar fall and activates crane triggers. Grow, started by the seed, waits two
 * seconds and plays the growth clip backwards with a reverse sound, and the plant is destroyed one
 * second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AttackPlantOne : MonoBehaviour
{
    private float radius = 5;
    private float P_radius = 25;
    private float P_power = 100;
    private float P_upPower = 3f;
    private float power = 0;
    private float upPower = 0;
    private int level = 0;
    private bool dead = false;
    private Vector3 explosionPos = Vector3.zero;
    private Collider[] colliders = null;
    private GameObject brokenPillar = null;
    public AudioClip reverseSound;

    public void Start()
    {
     

        explosionPos = transform.position;

	    // Apply damage to all object within radius
        colliders = Physics.OverlapSphere(explosionPos, radius);

        foreach(Collider a in colliders)
        {
        if(!a)
            {
           	continue;
           	}

        if (a.gameObject.tag == "Enemy" && !a.isTrigger)
        {
        // dead is reset for each enemy. A big bug with 120 HP drops to 70 and plays its hit
        // reaction. One with 50 HP dies, and its HP is left unchanged.
        dead = false;
        if(a.gameObject.name == "BugBig_prefab(Clone)")
        {
        //Calculate enemy HP
        int enemyHP = ((Enemy)a.gameObject.GetComponent("Enemy")).enemyHP - 50; 
      
        //If enemies HP reaches zero then play death
        if(enemyHP <= 0){dead = true;}
        else{
        ((Enemy)a.gameObject.GetComponent("Enemy")).enemyHP = ((Enemy)a.gameObject.GetComponent("Enemy")).enemyHP - 50;
        ((AIAnimationBug)a.gameObject.GetComponent("AIAnimationBug")).StartCoroutine("TakeDamage");
        }

        }	else{dead = true;}

        //If dead
        if(dead)
        {
        //RagDoll Death Script
        ((Enemy)a.gameObject.GetComponent("Enemy")).RagDoll();
        //Get level
        level = ((Enemy)a.gameObject.GetComponent("Enemy")).level;
        //Deduct active
        GameManager.activeEnemies[level] -= 1;
        //Add to dead
        GameManager.deadEnemies[level] += 1;
        }
        }

        if (a.gameObject.tag == "EnemyBoss" && !a.isTrigger) {
		((EnemyBoss)a.gameObject.GetComponent("EnemyBoss")).TakeDamage(10);
	    }
        
       }//for

		colliders = Physics.OverlapSphere(explosionPos, radius);
        
        // Ragdolls get a blast radius of 5, while props and the door get 25. Only colliders within
        // 5 units are found, so the larger radius only softens how the force falls off with
        // distance.
        foreach(Collider a in colliders)
        {
				power = 8000;
				upPower = 3f;

				if(a.gameObject.tag == "Ragdoll")
				{
                a.rigidbody.AddExplosionForce(power, explosionPos, radius, upPower);
				}

				if(a.gameObject.tag == "Physics")
				{
				// Kinematic bodies ignore forces, so props are made dynamic before being pushed.
				if(a.rigidbody.isKinematic == true)
					a.rigidbody.isKinematic = false;
				a.rigidbody.AddExplosionForce(P_power, explosionPos, P_radius, P_upPower);
				}

				if(a.gameObject.tag == "MainDoor")
				{

				// A kinematic door means this is the first hit: only then is it shifted 3 units
				// along x and smoke spawned at a fixed point. Later blasts only push it.
				if(a.rigidbody.isKinematic == true)
				{
				float inPosX = a.transform.position.x + 3;
				a.transform.position = new Vector3(inPosX, a.transform.position.y, a.transform.position.z);
			
				Instantiate(Resources.Load("_Prefabs/PillarSmoke"), new Vector3(-171, 15, 125), transform.rotation);
				a.rigidbody.isKinematic = false;
				}
					a.rigidbody.AddExplosionForce(5000, explosionPos, P_radius, P_upPower);
				}

				// The shared GameManager flag lets the pillar animation start only once, whichever
				// plant hits it first.
				if(a.gameObject.tag == "BrokenPillar" && !GameManager.brokenPillarAnimation)
				{
				GameManager.brokenPillarAnimation = true;
                brokenPillar = GameObject.Find("PillarFall");
                ((BrokenPillar)brokenPillar.GetComponent("BrokenPillar")).play = true;
				}  

				if(a.gameObject.name == "Crane1Trigger" || a.gameObject.name == "Crane2Trigger")
                ((CraneTrigger)a.gameObject.GetComponent("CraneTrigger")).isActive = true; 

        	}//for
    }//Start Function

    public IEnumerator Grow()
    {
  
        yield return new WaitForSeconds(2);

        // Negative speed starting from normalized time 1 plays the growth clip from its end
        // backwards, so the plant shrinks during the one second before Destroy.
        animation["AttackPlantOne"].normalizedSpeed = -1f;
	   	animation["AttackPlantOne"].normalizedTime = 1f;
   		animation.Play("AttackPlantOne");
        audio.clip = reverseSound;
        audio.Play();
        Destroy(this.gameObject, 1);

      }

    public void Main()
    {

    }
}
