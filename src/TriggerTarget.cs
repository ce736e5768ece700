/*
 * SpawnEnemy places a copy of the Enemy_prefab resource at this object's position and rotation and
 * keeps it in newEnemy.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class TriggerTarget : MonoBehaviour
{
    private GameObject newEnemy = null;

    public void SpawnEnemy()
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("_Prefabs/Enemy_prefab"), base.transform.position, base.transform.rotation) as GameObject;
        // Null from a failed load or cast is logged, then still stored.
        if (gameObject == null)
        {
            Debug.LogError("## Spawner Fail! could not instantiate prefab!");
        }
        this.newEnemy = gameObject;
    }

    public void Main()
    {
    }
}
