/*
 * On Start, registers this tile with the DynamicObjectList component on the object named
 * _DynamicObjectList.
 */
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TileSlate : MonoBehaviour
{
    private GameObject _DynamicObjectList;

    public void Start()
    {
        this._DynamicObjectList = GameObject.Find("_DynamicObjectList");
        UnityRuntimeServices.Invoke(this._DynamicObjectList.GetComponent("DynamicObjectList"), "Add", new object[1] { this.gameObject }, typeof(MonoBehaviour));
        // The tile is also reparented under that object, grouping all tiles there.
        base.transform.parent = this._DynamicObjectList.transform;
    }

    public void Main()
    {
    }
}
