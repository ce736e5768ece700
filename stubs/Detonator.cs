// Stand-in for the Detonator explosion effect (an outside asset): Explode only reports the blast.
using UnityEngine;

public class Detonator : MonoBehaviour
{
    public void Explode() => Engine.Log("explode " + name);
}
