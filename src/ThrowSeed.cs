/*
 * Adds a component whose only method, Main, does nothing.
 */
using Boo.Lang;
using System;
using UnityEngine;

[Serializable]
public class ThrowSeed : MonoBehaviour
{
    public void Main()
    {
    }
}
