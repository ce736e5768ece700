/*
 * Runs the title screen from the menu camera. It pauses the game, shows a loading image, then a
 * background with start, credits and quit pages that a gamepad steps through, and finally hands
 * control to the intro camera. Update advances the timers and reads the confirm and back buttons.
 * OnGUI draws the page chosen by currentInt and acts on a confirm press. Load swaps the cameras,
 * starts the ambience, unpauses the game and destroys the menu objects.
 */
using UnityEngine;

[System.Serializable]
public class MenuCameraScript : MonoBehaviour {
	public bool skipMenu	= false;

	private GameObject introCamera = null; //let's find cutscene camera
		//Let's Find Audio Sources to enable/disable after intro
	private PlatformerController player;
	
	private GameObject ambienceSound1;
	private GameObject ambienceSound2;
	
	private GameObject loadingPlane;
	
	private GameObject bgAnim;
	
	private AudioSource bgMusic;

	public Material menuBackgroundMaterial;
	public Material menuLoadingMaterial;

	public float fadeSpeed = 1; // Speed that the screen fades to and from black.
	public float drawDepth = -1000; // Texture's order in the draw hierarchy: a low number means it renders on top.
	private float alpha   = 1.0f; // The texture's alpha value between 0 and 1.
	private float fadeDir = 1; // The direction to fade: in = -1 or out = 1.

	private bool menuLoaded = false; //When the bg is loaded
	private bool loading 	= false; //when loading screen initiated
	private float time 		= 0; //delay the logo animations


	private bool disableInput = false;

	public Texture loadingTexture;
	public Texture mainBGTexture;
	
	public Texture startTexture;
	public Texture creditsTexture;
	public Texture quitTexture;
	public Texture credits1Texture;

	private bool alphaBlend 	= true;

	private float timer 		= 0;
	private float rate 		= 10;
	private int currentInt  = 0;
	private bool aButton     = false;
	private bool aButtonDisabled = false;

	//GUI Checks
	private bool loadingGUICheck  = false;
	private bool menuGUICheck 		= false;
	private bool BGGUICheck			= false;
	private bool startGUICheck 		= false;
	private bool creditsGUICheck 	= false;
	
	private bool quitGUICheck 	= false;
	private StartMenu pauseMenu	= null;
	
	public void Awake()
	{
		// Freezes the game until Load, or the skip path below, sets the time scale back to 1.
		Time.timeScale = 0.0f;
		introCamera  = GameObject.Find("IntroCamera");
		player       = GameObject.Find("MainCharacter").GetComponent<PlatformerController>();
		pauseMenu	 = GameObject.Find("StartMenu").GetComponent<StartMenu>();
		ambienceSound1 = GameObject.Find("_AmbienceSound1");
		ambienceSound2 = GameObject.Find("_AmbienceSound2");
		loadingPlane = GameObject.Find("LoadingPlane");
		bgAnim = GameObject.Find("bgAnim_prefab");
		player.hudON = false;
		// With skipMenu set, the intro camera takes over at once and this object is destroyed, so
		// the menu never shows.
		if(skipMenu)
		{
			introCamera.GetComponent<AudioListener>().enabled = true;
			GetComponent<Camera>().enabled = false;
			introCamera.GetComponent<Camera>().enabled = true;
			introCamera.GetComponent<IntroCamera>().enabled = true;
			Time.timeScale = 1.0f;
			Destroy(gameObject);
		}
	}
	
	public void	Update() 
	{
		if(!skipMenu)
		{
			if(!menuLoaded && !Application.isLoadingLevel)
			{
				// Time.timeScale is 0 here, so Time.deltaTime would stay at 0. Time.fixedDeltaTime
				// is a fixed setting, so this counter grows by one fixed step per frame rather
				// than by real seconds; with a 0.02 step, 5 is passed after 250 frames.
				time += Time.fixedDeltaTime;
				if(time > 5) //Let's delete loading image
				{
					Destroy(loadingPlane);
				}
				if(time > 6) //Start background logos animation after loading
				{
					//Enable bg menu gui
					menuGUICheck = true;
					GetComponent<AudioListener>().enabled          = true;
					GameObject.Find("Moving_Water_plane").GetComponent<WaterBehaviour>().isActive = true;
					GameObject.Find("Daylight Simple Water").GetComponent<WaterBehaviour>().isActive = true;
					// Resetting time lets the same counter measure the loading delay once Start is
					// confirmed.
					time = 0;
					menuLoaded = true;
					pauseMenu.mainMenuActive = true;
				}
			}
			else
			{
				//Enable loading Background's gui check and loading check
				if(!loading && loadingGUICheck)
				{
					// Start was picked in OnGUI. The menu pages stop drawing, and loading is set
					// only once so later frames just count.
					menuGUICheck = false;
					pauseMenu.mainMenuActive = false;
					loading = true;
				}
				else if(loading)
				{
					time += Time.fixedDeltaTime;
				}
				// time has stayed at 0 since the menu appeared, so this counts from the frame
				// Start was confirmed. Load destroys this object, so it runs only once.
				if(loading && time > 3) //More Time to load contents of the level until it actually enables the camera
				{
					
					Load();
				}
			}
		}
		// B returns from credits to the menu pages without going through the A-button flags.
		if(Input.GetButtonDown("B Button") && creditsGUICheck)
		{
			creditsGUICheck = false;
			menuGUICheck    = true;
		}

		if(menuGUICheck || creditsGUICheck)
		{
			// timer limits stick navigation in OnGUI: a move is taken only once timer exceeds 1,
			// and then timer is reset.
			timer += Time.fixedDeltaTime;
		
			// Order matters here. A press is recorded only if no selection happened last frame.
			// The flag that OnGUI set is then cleared along with any pending press, so one press
			// triggers one action.
			if (Input.GetButtonDown("Jump") && !aButtonDisabled)
			{
				aButton = true;
			}
			
			if (aButtonDisabled) // if aButtonDisabled is true then it will not do anything, aButtonDisabled is used to prevent spamming of the A button in the menu.
			{
				aButton = false; // resets the A button
				aButtonDisabled = false; // resets aButtonDisabled to false to allow you to select again.
			}
		
		}
	}
	
	public void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, alpha);

		if(menuGUICheck)
		{
			BGGUICheck = true;
			if(BGGUICheck)
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), mainBGTexture, ScaleMode.ScaleToFit, alphaBlend); 
			}

			//GUI logic
			if(currentInt == 0)
			{
				// Each page image is drawn full screen over the background; currentInt values 0, 1
				// and 2 pick start, credits and quit.
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), startTexture, ScaleMode.ScaleToFit, alphaBlend);
				if(aButton == true)
				{
					aButtonDisabled = true; //enabled aButtonDisabled so that if you call this gui again you cannot select something.
					aButton = false; //resets the A button
					// Update starts the load on a later frame, while the loading image below is
					// drawn from this pass on.
					loadingGUICheck = true; //enables loading screen
				}       
			}
			
			if(currentInt == 1)
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), creditsTexture, ScaleMode.ScaleToFit, alphaBlend);
				if(aButton == true)
				{
					aButtonDisabled = true;
					aButton = false;
					creditsGUICheck = true; //shows credits screen 
					menuGUICheck = false;
				}		 
			}
			
			if(currentInt == 2)
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), quitTexture, ScaleMode.ScaleToFit, alphaBlend);
	   
				if(aButton == true)
				{
					aButtonDisabled = true;
					aButton = false;
					Application.Quit(); //quits the game
				}
			}
		}
		else if(creditsGUICheck)
		{
			// Any currentInt from 0 to 2 accepts a confirm press here and returns to the menu.
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), credits1Texture, ScaleMode.ScaleToFit, alphaBlend);
			//This is just for back to menu functionality when on any of the credit screens this will send you back to the main menu
			if(currentInt == 0 || currentInt == 1 || currentInt == 2)
			{
				if(aButton == true)
				{
					aButtonDisabled = true;
					aButton = false;
					menuGUICheck = true;
					creditsGUICheck = false;
				}
			}

		}
		if(loadingGUICheck)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), loadingTexture, ScaleMode.ScaleToFit, alphaBlend); 
		}

		if (timer > 1.0f)
		{
			// Down steps forward. In the menu 2 wraps to 0, in credits 1 wraps to 0, and otherwise
			// currentInt just goes up by one.
			if (Input.GetAxisRaw("Vertical") < -0.5f)
			{
				if(currentInt == 2 && menuGUICheck)
				{
					currentInt = 0;
					timer = 0;
				}
				else if(currentInt == 1 && creditsGUICheck)
				{
					currentInt = 0;
					timer = 0;
				}
				else
				{
	   				currentInt += 1;
	   				timer = 0;
				}
			}
		
			// Up steps back with the mirror wrap: in the menu 0 goes to 2, and in credits 0 goes
			// to 1.
			if (Input.GetAxisRaw("Vertical") > 0.5f)
			{
				if(currentInt == 0 && menuGUICheck)
				{
		   			currentInt = 2;
		   			timer = 0;
				}
				else if(currentInt == 0 && creditsGUICheck)
				{
					currentInt = 1;
					timer = 0;
				}
				else
				{
		   			currentInt -= 1;
		   			timer = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Hands over to the cutscene. The menu's AudioListener is switched off before the intro
	/// camera's is switched on, because Unity expects only one active listener.
	/// </summary>
	public void Load()
	{
		//Disables menu camera
		GetComponent<AudioListener>().enabled = false;
		
		//Enables Cutscene camera
		introCamera.GetComponent<AudioListener>().enabled = true;
		GetComponent<Camera>().enabled = false;
		introCamera.GetComponent<Camera>().enabled = true;
		introCamera.GetComponent<IntroCamera>().enabled = true;
		
		//Enables other things
		ambienceSound1.GetComponent<AmbientSound>().PlaySound();
		ambienceSound2.GetComponent<AmbientSound>().PlaySound();
		
		// Unfreezes the game that Awake paused. The background animation and this menu object are
		// then destroyed.
		Time.timeScale = 1;
		Destroy(bgAnim);
		Destroy(gameObject);
	}
	
	public void Main () {
    	GUI.color = Color.white;
   }
}
