/// <summary>
/// Jump settings and state of the hero, serialized with PlatformerController. A press is buffered
/// for timeout seconds; lastButtonTime -10 means no press is pending.
/// </summary>
[System.Serializable]
public class PlatformerControllerJumping
{
	public bool enabled = true;
	public float height = 2;
	public float extraHeight = 1;
	public float repeatTime = 0.05f;
	public float timeout = 0.15f;
	public bool jumping = false;
	public bool reachedApex = false;
	public float lastButtonTime = -10;
	public float lastTime = -1;
	public float lastStartHeight = 0;
}
