/*
 * Keeps the dynamic objects, such as the tiles, that register themselves on Start.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class DynamicObjectList : MonoBehaviour {
	public ArrayList objectList = new ArrayList();

	public void Add(GameObject dynamicObject) {
		objectList.Add(dynamicObject);
	}

	public void Main() {
	}
}
