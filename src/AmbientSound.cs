/*
 * Keeps an ambient audio source attached to whichever camera is active and fades one ambience
 * track during the boss's spray attack. Start finds the intro camera, main camera and boss by
 * scene object names, so all three objects must exist. Each frame Update moves the source to the
 * active camera's origin. When both intro flags are set, the main camera wins because it is
 * checked last.
 */
using UnityEngine;

[System.Serializable]
public class AmbientSound : MonoBehaviour
{
    private IntroCamera introCam;
    private GameObject mainCam;
    private EnemyBoss bossScript;

    public void Start()
    {
        introCam = (IntroCamera)GameObject.Find("IntroCamera").GetComponent("IntroCamera");
        mainCam = GameObject.Find("MainCamera");
        bossScript = (EnemyBoss)GameObject.Find("BugBoss_prefab").GetComponent("EnemyBoss");
    }

    public void PlaySound()
    {
        print("Playing sound");
        audio.Play();
    }

    public void Update()
    {   
        if(introCam)
        {
        	if(introCam.playingIntro)
        	{
       	    transform.parent = introCam.transform;
       	    transform.localPosition = new Vector3(0, 0, 0);
        	}
        	if(introCam.introDone)
        	{
            transform.parent = mainCam.transform;
            transform.localPosition = new Vector3(0, 0, 0);
        	}
        }

    	// Only the object named _AmbienceSound2 fades, losing half a unit of volume per second, so
    	// a volume of 1 reaches 0 after two seconds.
    	if(bossScript.SprayAttack && gameObject.name == "_AmbienceSound2")
    		audio.volume -= Time.deltaTime * 0.5f;
    }

    public void Main()
    {

    }
}
