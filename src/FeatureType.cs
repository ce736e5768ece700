/*
 * Lists three terrain feature kinds, marked serializable for storage.
 */
using System;

[Serializable]
public enum FeatureType
{
    Mountains,
    Hills,
    Plateaus,
}
