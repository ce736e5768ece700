/*
 * Marks enemies as close while they are inside this trigger. It sets EnemyClose on their Enemy
 * component on enter and clears it on exit, and only colliders tagged Enemy count.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class EnemyCloseTrigger : UnityEngine.MonoBehaviour
{
	
	public void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			RuntimeServices.SetProperty(other.GetComponent("Enemy"), "EnemyClose", true);
		}
	}
	
	public void OnTriggerExit(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			RuntimeServices.SetProperty(other.GetComponent("Enemy"), "EnemyClose", false);
		}
	}
	
	public void Main()
	{
	}
}
