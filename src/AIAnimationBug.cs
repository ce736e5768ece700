/*
 * Chooses idle, attack or walk clips each frame for a bug enemy, using flags from its Enemy and
 * AIFollow components. Start speeds up the walk clip, 4 times for the small bug clone and 2.5
 * times for other bugs, and puts takeDamage on layer 1 so it plays over the looping base clips.
 * TakeDamage is started by name as a coroutine and plays the hit clip for one second before going
 * back to idle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIAnimationBug : MonoBehaviour
{
    private Enemy enemy = null;
    private float walkAnimationSpeedModifier = 2.5f;
    public float bugSmallSpeedModifier = 4;

    public void Start()
    {
        enemy = (Enemy)gameObject.transform.GetComponent("Enemy");
        animation.wrapMode = WrapMode.Loop;
        animation["takeDamage"].layer = 1;

        // The name only matches instantiated clones of the small prefab; a walk speed of 1 becomes
        // 4 here, or 2.5 in the else branch.
        if(gameObject.name == "BugSmall_prefab(Clone)")
        {
        animation["walk"].speed = animation["walk"].speed * bugSmallSpeedModifier;
        }
        else
        {
        animation["walk"].speed = animation["walk"].speed * walkAnimationSpeedModifier;
        }

        animation.Stop();

    }

    public void Update()
    {
       

        // Idle needs all three flags off. A bug with EnemyClose set attacks. Any other case, such
        // as moving or having the player close, walks.
        if(((AIFollow)GetComponent("AIFollow")).MovementOn == false && enemy.EnemyClose == false && enemy.PlayerClose == false)
        {
            animation.CrossFade("idle");
        }
        else if(enemy.EnemyClose == true)
        {
         animation.CrossFade("attack");
        }
        else
        {
            animation.CrossFade("walk");
          }
       
    }

    public IEnumerator TakeDamage()
    {
        animation.CrossFade("takeDamage");
        yield return new WaitForSeconds(1);
        animation.Stop("takeDamage");
        animation.CrossFade("idle");
    }
    
    public void Main()
    {

    }
}
