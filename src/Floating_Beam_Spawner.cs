/*
 * Each frame adds elapsed time. Once the total passes Rate, it instantiates the prefab picked by
 * beamNr at this object's pose, advances beamNr modulo 3 and zeroes the timer.
 */
using System;
using UnityEngine;

[Serializable]
public class Floating_Beam_Spawner : MonoBehaviour
{
    private Transform thisTransform;

    public float timer = 0f;

    public float Rate = 15f;

    public int beamNr = 0;

    public void Awake()
    {
        thisTransform = this.transform;
    }

    public void Update()
    {
        timer += Time.deltaTime;
        // The comparison is strict, and the reset discards any time past Rate.
        if (timer > Rate)
        {
            if (beamNr == 0)
            {
                UnityEngine.Object.Instantiate(Resources.Load("_Prefabs/BeamA_physics"), thisTransform.position, thisTransform.rotation);
            }
            else if (beamNr == 1)
            {
                UnityEngine.Object.Instantiate(Resources.Load("_Prefabs/BeamB_physics"), thisTransform.position, thisTransform.rotation);
            }
            else if (beamNr == 2)
            {
                UnityEngine.Object.Instantiate(Resources.Load("_Prefabs/BeamC_physics"), thisTransform.position, thisTransform.rotation);
            }

            beamNr++;
            // This wraps the index, so 2 + 1 = 3 becomes 0. An inspector value such as 5 also
            // becomes (5 + 1) % 3 = 0.
            beamNr%= 3;
            timer = 0f;
        }
    }

    public void Main() {}
}
