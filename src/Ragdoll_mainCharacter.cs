/*
 * Main schedules destruction of this object two seconds later.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class Ragdoll_mainCharacter : MonoBehaviour
{
    public void Main()
    {
        UnityEngine.Object.Destroy(base.gameObject, 2f);
    }
}
