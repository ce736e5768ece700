/*
 * Holds game-wide progress and per-group enemy counts in static fields, so every script reads and
 * writes one shared copy without needing an instance. Reset puts these fields back to their
 * starting values; playerKilled is the one field it leaves unchanged.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GameManager : MonoBehaviour 
{
	
	static public int checkPoint=0;
	static public int totalCheckPoints = 4;
	static public bool playerKilled=false;
	static public bool bossDead = false;
	static public int pickupNr=-1;
	static public bool brokenPillarAnimation = false;
	/// <summary>
	/// These five arrays are parallel: each index 0 to 4 describes the same enemy group across all
	/// of them.
	/// </summary>
	static public int[] totalEnemies = new int[5]{10,4,2,5,8};
	static public int[] enemiesAllowed = new int[5]{5,2,1,3,4};
	static public int[] activeEnemies = new int[5]{0,0,0,0,0};
	static public int[] deadEnemies = new int[5]{0,0,0,0,0};
	static public Vector3[] enemyPercentage = new Vector3[5]{new Vector3(80,20,0),new Vector3(15,85,0),new Vector3(5,95,0),new Vector3(50,10,50),new Vector3(30,70,0)};
		
	static public void Reset()
	{
		checkPoint=0;
		totalCheckPoints = 4;
		pickupNr=-1;
		bossDead=false;
		brokenPillarAnimation = false;
		// Reset builds new arrays rather than zeroing the old ones, so a script still holding a
		// reference to an old array keeps seeing the old values.
		totalEnemies = new int[5]{10,4,2,5,8};
		enemiesAllowed = new int[5]{5,2,1,3,4};
		activeEnemies = new int[5]{0,0,0,0,0};
		deadEnemies = new int[5]{0,0,0,0,0};
		enemyPercentage = new Vector3[5]{new Vector3(80,20,0),new Vector3(15,85,0),new Vector3(5,95,0),new Vector3(50,10,50),new Vector3(30,70,0)};
	}
	
	
	public void Main ()
	{
	}
}
