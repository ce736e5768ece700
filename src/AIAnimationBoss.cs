/*
 * Drives the boss's legacy Animation clips every frame from the EnemyBoss component on the same
 * object. Start caches that component, loops all clips and puts takeDamage on layer 2 and attack
 * on layer 1, so each plays over the clips below it. Update chooses attack or idle. TakeDamage is
 * a coroutine that plays a one-second hit reaction and then returns to idle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AIAnimationBoss : MonoBehaviour
{
    private float minimumRunSpeed = 1;
    private EnemyBoss enemyBoss;

    // True while the attack clip plays; EnemyBoss only turns to the player when it is not.
    public bool isAttackAnim { get { return animation.IsPlaying("attack"); } }

    public void Start()
    {
        enemyBoss = (EnemyBoss)gameObject.transform.GetComponent("EnemyBoss");
        animation.wrapMode = WrapMode.Loop;
        animation["takeDamage"].layer = 2;
        animation["attack"].layer = 1;
        animation.Stop();
    }

    public void Update()
    {
        // PlayerClose is tested first, so the boss keeps attacking while the player is close, even
        // after GameManager.playerKilled is set.
        if(enemyBoss.PlayerClose)
            {
            animation.CrossFade("attack");
            }
        else if(GameManager.playerKilled)
        {
            // CrossFade only fades clips on its own layer, so the layer-1 attack clip is stopped
            // explicitly to let idle show.
            animation.Stop("attack");
            animation.CrossFade("idle");
        }
        else if(!enemyBoss.PlayerClose && enemyBoss.SprayAttack) 
            {
            animation.CrossFade("idle");
            animation.Stop("attack");
            }
           else
            {
            animation.CrossFade("idle");
            animation.Stop("attack");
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
