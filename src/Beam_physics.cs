/*
 * When called, Main destroys this component's object sixty seconds later.
 */
using UnityEngine;

[System.Serializable]
public class Beam_physics : MonoBehaviour
{
    public void Main()
    {
        Destroy(gameObject, 60);
    }
}
