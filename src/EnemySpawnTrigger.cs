/*
 * Spawns enemies once. Start collects the TriggerTarget components of Spawner-tagged objects named
 * exactly triggerThis. The first Player-tagged collider to enter the trigger calls SpawnEnemy on
 * each of them.
 */
using Boo.Lang;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EnemySpawnTrigger : MonoBehaviour
{
    /// <summary>
    /// Public and set after the first firing, so later entries do nothing unless other code clears
    /// it.
    /// </summary>
    public bool hasFired = false;

    public string triggerThis = string.Empty;

    private ArrayList targetList = new ArrayList();

    public void Start()
    {
        GameObject[] array = GameObject.FindGameObjectsWithTag("Spawner");
        foreach (GameObject gameObject in array)
        {
            if (this.triggerThis == gameObject.name)
            {
                this.targetList.Add(gameObject.GetComponent(typeof(TriggerTarget)));
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !this.hasFired)
        {
            foreach (object target in this.targetList)
            {
                // SpawnEnemy is looked up by name at run time.
                UnityRuntimeServices.Invoke(target, "SpawnEnemy", new object[0], typeof(MonoBehaviour));
            }
            this.hasFired = true;
        }
    }

    public void Main()
    {
    }
}
