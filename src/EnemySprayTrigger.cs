/*
 * Lets a child trigger volume turn its parent boss's spray attack on while the player is inside,
 * and off when the player leaves.
 */
using System;
using Boo.Lang;

[System.Serializable]
public class EnemySprayTrigger : UnityEngine.MonoBehaviour
{
	private EnemyBoss bugBoss = null;
	
	public void Start()
	{
		// Needs a parent transform that carries an EnemyBoss.
		bugBoss = ((EnemyBoss)(transform.parent.GetComponent("EnemyBoss")));
	}
	
	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			bugBoss.SprayAttack = true;
		}
	}
	
	public void OnTriggerExit(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			bugBoss.SprayAttack = false;
		}
	}
	
	public void Main()
	{
	}
}
