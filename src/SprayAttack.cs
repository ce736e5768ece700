/*
 * Acts as a brief damage zone. Awake caches the main character's controller and schedules removal.
 * A Player-tagged collider entering the trigger gets 20 damage from that controller 0.2 seconds
 * later.
 */
using Boo.Lang;
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SprayAttack : MonoBehaviour
{
    private Transform thisTransform;

    private PlatformerController player;

    public void Awake()
    {
        this.thisTransform = base.transform;
        this.player = (PlatformerController)GameObject.Find("MainCharacter").GetComponent("PlatformerController");
        // The collider goes at 1.5 seconds, so damage stops a second before the object itself
        // disappears.
        UnityEngine.Object.Destroy(base.gameObject.collider, 1.5f);
        UnityEngine.Object.Destroy(base.gameObject, 2.5f);
    }

    public IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            yield return new WaitForSeconds(0.2f);
            this.player.StartCoroutine_Auto(this.player.TakeDamage(20));
        }
        yield return null;
    }

    public void Main()
    {
    }
}
