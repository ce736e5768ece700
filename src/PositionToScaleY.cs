/*
 * Each frame turns another transform's negated local height into this object's vertical scale,
 * then moves this object to that height.
 */
using System;
using UnityEngine;

[Serializable]
public class PositionToScaleY : MonoBehaviour
{
    private Transform thisTransform;
    public Transform generateScaleFromTransform;
    private float offset = 0f;
    private Vector3 tScale = Vector3.zero;
    private Vector3 tPos = Vector3.zero;

    public void Awake()
    {
        thisTransform = this.transform;
    }

    public void Update()
    {
        tScale = thisTransform.localScale;
        // Other at y = -2 gives scale 2; the field must be assigned.
        tScale.y = -generateScaleFromTransform.localPosition.y;
        thisTransform.localScale = tScale;

        tPos = thisTransform.localPosition;
        // Scale 2 puts this at y = -2, level with the other object.
        tPos.y = -tScale.y;
        thisTransform.localPosition = tPos;
    }
}
