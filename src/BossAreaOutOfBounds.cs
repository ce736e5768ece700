/*
 * Destroys any object tagged Enemy when it leaves this object's trigger collider, removing enemies
 * that stray out of the boss area.
 */
using UnityEngine;

[System.Serializable]
public class BossAreaOutOfBounds : MonoBehaviour
{
    public void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Enemy")
            Destroy(other.gameObject);
    }

    public void Main()
    {

    }
}
