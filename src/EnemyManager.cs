/*
 * Spawns bugs for one level while the player is inside its trigger, capped by the per-level counts
 * in GameManager. Update starts at most one SpawnEnemies coroutine at a time. That coroutine waits
 * a random delay, picks a spawn point and rolls which of three bug prefabs to create. Each bug is
 * recorded in enemiesList and counted in GameManager.activeEnemies. Entering the trigger on levels
 * 2 to 4 also tears down the manager two levels back, with its enemies, and puts a fresh copy in
 * its place. Leaving stops the movement of every bug this manager spawned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class EnemyManager : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Index into GameManager's per-level arrays, and the value given to each spawned Enemy.
	/// </summary>
	public int level = 0;
	private System.Boolean isActive = false;
	private System.Boolean isSpawning = false;
	public UnityEngine.GameObject[] spawnPoints = null;
	private int randomSpawnPoint = 0;
	/// <summary>
	/// Set from this object's child count in Start and used as the exclusive upper bound when
	/// picking a spawnPoints index.
	/// </summary>
	private int numberOfSpawnPoints = 0;
	private int spawnChance = 0;
	private int spawnDelay = 0;
	private UnityEngine.GameObject newBug = null;
	private UnityEngine.GameObject aiFollow = null;
	/// <summary>
	/// GameObjects spawned by this manager; the manager two levels later reads this list to destroy
	/// them.
	/// </summary>
	private System.Collections.ArrayList enemiesList = new System.Collections.ArrayList();
	private EnemyManager enemyManager = null;
	private UnityEngine.GameObject newEnemyManager = null;
	private int i = 0;
	private UnityEngine.GameObject waterWheel = null;
	
	public void Start()
	{
		numberOfSpawnPoints = transform.childCount;
		waterWheel = UnityEngine.GameObject.Find("waterWheelSound");
	}
	
	public void Update()
	{
		if (!isActive)
		{
			return;
		}
		// Spawns only while dead plus active is below the level's total and active is below the
		// level's cap; isSpawning keeps a second coroutine from starting before the first ends.
		if (((GameManager.deadEnemies)[level] + (GameManager.activeEnemies)[level]) < ((GameManager.totalEnemies)[level]))
		{
			if (((GameManager.activeEnemies)[level]) < ((GameManager.enemiesAllowed)[level]))
			{
				if (!isSpawning)
				{
					isSpawning = true;
					StartCoroutine_Auto(SpawnEnemies());
				}
			}
		}
	}
	
	public System.Collections.IEnumerator SpawnEnemies()
	{
		randomSpawnPoint = UnityEngine.Random.Range(0, numberOfSpawnPoints);
		// Integer Range excludes the top value, so spawnChance is 1 to 99 and spawnDelay is 0, 1
		// or 2 seconds.
		spawnChance = UnityEngine.Random.Range(1, 100);
		spawnDelay = UnityEngine.Random.Range(0, 3);
		yield return new UnityEngine.WaitForSeconds(spawnDelay);
		// enemyPercentage.x and .y act as cumulative bands: with x=50 and y=30, rolls 1-50 make a
		// normal bug, 51-80 a small bug and 81-99 a big bug.
		if (spawnChance <= (GameManager.enemyPercentage)[level].x)
		{
			newBug = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("_Prefabs/Bug_prefab"), spawnPoints[randomSpawnPoint].transform.position, UnityEngine.Quaternion.identity)));
			RuntimeServices.SetProperty(newBug.GetComponent("Enemy"), "level", level);
			enemiesList.Add(newBug);
			(GameManager.activeEnemies)[level] = ((GameManager.activeEnemies)[level] + 1);
		}
		else
		{
			if (spawnChance > (GameManager.enemyPercentage)[level].x)
			{
				if (spawnChance <= ((GameManager.enemyPercentage)[level].x + (GameManager.enemyPercentage)[level].y))
				{
					newBug = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("_Prefabs/BugSmall_prefab"), spawnPoints[randomSpawnPoint].transform.position, UnityEngine.Quaternion.identity)));
					RuntimeServices.SetProperty(newBug.GetComponent("Enemy"), "level", level);
					enemiesList.Add(newBug);
					(GameManager.activeEnemies)[level] = ((GameManager.activeEnemies)[level] + 1);
				}
				else
				{
					newBug = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("_Prefabs/BugBig_prefab"), spawnPoints[randomSpawnPoint].transform.position, UnityEngine.Quaternion.identity)));
					RuntimeServices.SetProperty(newBug.GetComponent("Enemy"), "level", level);
					enemiesList.Add(newBug);
					(GameManager.activeEnemies)[level] = ((GameManager.activeEnemies)[level] + 1);
				}
			}
		}
		// Cleared only after the delay and the spawn, so the next Update may start another
		// coroutine.
		isSpawning = false;
	}
	
	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			isActive = true;
			// Level 2 resets EnemyManager0 and fades the water wheel, level 3 resets
			// EnemyManager1, and level 4 resets EnemyManager2; any other level only activates.
			if (level == 2)
			{
				enemyManager = ((EnemyManager)(UnityEngine.GameObject.Find("EnemyManager0").GetComponent("EnemyManager")));
				RuntimeServices.SetProperty(waterWheel.GetComponent("WaterWheelAnimation"), "waterFade", true);
				for (i = 0; i < enemyManager.enemiesList.Count; i++)
				{
					// Skips null entries before destroying each spawned enemy.
					if (!RuntimeServices.EqualityOperator(enemyManager.enemiesList[i], null))
					{
						UnityEngine.Object e = ((UnityEngine.Object)(RuntimeServices.Coerce(enemyManager.enemiesList[i], typeof(UnityEngine.Object))));
						UnityEngine.Object.Destroy(e);
					}
				}
				UnityEngine.Object.Destroy(enemyManager.gameObject);
				newEnemyManager = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("_Prefabs/EnemyManager0"))));
				// Instantiate gives the copy a (Clone) suffix, so the name is restored for later
				// GameObject.Find calls.
				newEnemyManager.name = "EnemyManager0";
			}
			else
			{
				if (level == 3)
				{
					enemyManager = ((EnemyManager)(UnityEngine.GameObject.Find("EnemyManager1").GetComponent("EnemyManager")));
					for (i = 0; i < enemyManager.enemiesList.Count; i++)
					{
						if (!RuntimeServices.EqualityOperator(enemyManager.enemiesList[i], null))
						{
							UnityEngine.Object e = ((UnityEngine.Object)(RuntimeServices.Coerce(enemyManager.enemiesList[i], typeof(UnityEngine.Object))));
							UnityEngine.Object.Destroy(e);
						}
					}
					UnityEngine.Object.Destroy(enemyManager.gameObject);
					newEnemyManager = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("_Prefabs/EnemyManager1"))));
					newEnemyManager.name = "EnemyManager1";
				}
				else
				{
					if (level == 4)
					{
						enemyManager = ((EnemyManager)(UnityEngine.GameObject.Find("EnemyManager2").GetComponent("EnemyManager")));
						for (i = 0; i < enemyManager.enemiesList.Count; i++)
						{
							if (!RuntimeServices.EqualityOperator(enemyManager.enemiesList[i], null))
							{
								UnityEngine.Object e = ((UnityEngine.Object)(RuntimeServices.Coerce(enemyManager.enemiesList[i], typeof(UnityEngine.Object))));
								UnityEngine.Object.Destroy(e);
							}
						}
						UnityEngine.Object.Destroy(enemyManager.gameObject);
						newEnemyManager = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("_Prefabs/EnemyManager2"))));
						newEnemyManager.name = "EnemyManager2";
					}
				}
			}
		}
	}
	
	public void OnTriggerExit(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			isActive = false;
			// Freezes the bugs this manager spawned by turning off MovementOn on their AIFollow
			// component; they are not destroyed.
			for (int ii = 0; ii < enemiesList.Count; ii++)
			{
				if (!RuntimeServices.EqualityOperator(enemiesList[ii], null))
				{
					RuntimeServices.SetProperty(RuntimeServices.Invoke(enemiesList[ii], "GetComponent", new object[] { "AIFollow" }), "MovementOn", false);
				}
			}
		}
	}
	
	public void Main()
	{
	}
}
