/*
 * An empty MonoBehaviour component whose Main method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class TerrainToolkitEnums : MonoBehaviour
{
    public void Main()
    {

    }
}
