/*
 * Each frame after animation, moves every legacy particle up or down, tints it red and pulses its
 * size.
 */
using UnityEngine;

[System.Serializable]
public class PollenParticle : MonoBehaviour
{
	public void LateUpdate () {
		var particles = particleEmitter.particles;
		for (var i=0;i < particles.Length; i++) {
			// Scaling by deltaTime turns the sine into a per-second rate, so the sway repeats
			// about every 6.3 seconds.
			var y = Mathf.Sin (Time.time) * Time.deltaTime;
			particles[i].position = particles[i].position + new Vector3(0,y,0);
			
			particles[i].color = Color.red;
			// The size pulses between 0 and 0.2.
			particles[i].size = Mathf.Abs (Mathf.Sin (Time.time)) * 0.2f;
		}
		particleEmitter.particles = particles; 
	}
}
