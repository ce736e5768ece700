/// <summary>
/// Once play is set, this plays the "idle" animation and, about half a second later, plays
/// pillarSound once. Setting hasplayed then starts the smoke stage, which spawns the PillarSmoke
/// prefab about 1.8 seconds later. Each stage clears its own flags, so one trigger gives one sound
/// and one smoke.
/// </summary>
[System.Serializable]
public class BrokenPillar : UnityEngine.MonoBehaviour
{
	public bool play = false;
	private bool soundReady = false;
	private bool smokeReady = false;
	public UnityEngine.AudioClip pillarSound;
	private bool hasplayed = false;
	private UnityEngine.GameObject smoke;
	/// <summary>
	/// The smoke spawns at this fixed world position, whatever the pillar's own position.
	/// </summary>
	private UnityEngine.Vector3 deathPos = new UnityEngine.Vector3(-79f,26f,128f);
	
	public void Update()
	{
		if ( play )
		{
			animation.Play("idle");
			// A new coroutine starts every frame while play is true; the first to finish sets
			// soundReady, so the sound comes about 0.5 seconds after triggering.
			StartCoroutine( soundDelay() );
			if ( soundReady )
			{
				audio.volume = 5f;
				audio.pitch = 0.7f;
				audio.PlayOneShot( pillarSound );
				play = false;
				soundReady = false;
				hasplayed = true;
			}
		}
		if ( hasplayed )
		{
			// As with soundDelay, a new smokeDelay coroutine starts every frame until smokeReady
			// is set.
			StartCoroutine( smokeDelay() );
			if ( smokeReady )
			{
				UnityEngine.Object.Instantiate( UnityEngine.Resources.Load("_Prefabs/PillarSmoke"), deathPos, transform.rotation );
				smokeReady = false;
				hasplayed = false;
			}
		}
	}
	
	public System.Collections.IEnumerator soundDelay()
	{
		yield return new UnityEngine.WaitForSeconds(0.5f);
		soundReady = true;
	}
	
	public System.Collections.IEnumerator smokeDelay()
	{
		yield return new UnityEngine.WaitForSeconds(1.8f);
		smokeReady = true;
	}
	
	public void Main()
	{
	}
	
}
