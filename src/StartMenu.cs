/*
 * Runs the pause menu. The Start button freezes time, pauses audio, disables player and camera
 * input and hides the HUD, then Update fades the overlay in while OnGUI draws the main or options
 * page and moves the highlight. Update turns confirm presses into the aButton flag and OnGUI
 * consumes it, so both methods share the page flags, the cursor index and the fade alpha. Closing
 * sets fadeOut, and once alpha drops below zero Update restores time, audio, input and HUD.
 * Nothing runs while mainMenuActive is set.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class StartMenu : MonoBehaviour
{
    public Texture vignetteTexture;

    public Texture controlTexture;

    public Texture resumeTexture;

    public Texture optionsTexture;

    public Texture quitTexture;

    public Texture optionsBoxTexture;

    public Texture invertTexture;

    public Texture invertTextureActive;

    public Texture offTexture;

    public Texture onTexture;

    public Texture backTexture;

    public GUIStyle Passive;

    public GUIStyle Active;

    private bool alphaBlend = true;

    private bool disableInput = false;

    public bool mainMenuActive = false;

    /// <summary>
    /// Overlay opacity, clamped to 0..1 at the end of every Update and used as the GUI tint alpha.
    /// </summary>
    private float alpha = 0f;

    /// <summary>
    /// Grows only while the menu is open and gates cursor moves; OnGUI resets it to zero after each
    /// move.
    /// </summary>
    private float timer = 0f;

    private float rate = 1.2f;

    public bool startMenu = false;

    private bool fadeOut = false;

    /// <summary>
    /// Records that time was already frozen by something else when Start was pressed, so closing
    /// the menu leaves timeScale at 0.
    /// </summary>
    public bool gamePaused = false;

    /// <summary>
    /// Remembers whether the player's HUD was showing when the menu opened, so the fade-out can
    /// show it again.
    /// </summary>
    private bool hudON = false;

    private bool mainMenu = true;

    private bool optionsMenu = false;

    /// <summary>
    /// Highlighted item: 0 resume, 1 options, 2 quit on the main page; 0 invert, 1 back on the
    /// options page. It is not reset when the page changes.
    /// </summary>
    private int currentInt = 0;

    /// <summary>
    /// Pending confirm press, set in Update and consumed by the first OnGUI pass that sees it.
    /// </summary>
    private bool aButton = false;

    /// <summary>
    /// Set when OnGUI consumes a press; the next Update ignores any new press and clears both
    /// flags, so one press acts once even though OnGUI runs several times per frame.
    /// </summary>
    private bool aButtonDisabled = false;

    public bool YaxisInvert = false;

    private bool canControl = false;

    private PlatformerController player = null;

    private CameraScript mainCamera = null;

    public void Start()
    {
        this.canControl = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(GameObject.Find("MainCharacter").GetComponent("PlatformerController"), "canControl"));
        // Objects are found by name, so MainCharacter and MainCamera must exist with these
        // components when Start runs.
        this.player = (PlatformerController)GameObject.Find("MainCharacter").GetComponent("PlatformerController");
        this.mainCamera = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
    }

    public void Update()
    {
        if (!this.mainMenuActive)
        {
            if (Input.GetButtonDown("Start"))
            {
                // Before opening, note whether time was already frozen by other code (not by this
                // menu's own fade-out), and clear that note once time is running again.
                if (Time.timeScale == 0f && !this.startMenu && !this.fadeOut)
                {
                    this.gamePaused = true;
                }
                else if (Time.timeScale == 1f && this.gamePaused)
                {
                    this.gamePaused = false;
                }
                // Opens the menu when time is running or audio is not paused; otherwise the press
                // closes it.
                if (Time.timeScale == 1f || !AudioListener.pause)
                {
                    this.hudON = this.player.hudON;
                    AudioListener.pause = true;
                    this.startMenu = true;
                    Time.timeScale = 0f;
                    this.mainMenu = true;
                    this.canControl = false;
                    this.player.disableInput = true;
                    this.mainCamera.disableInput = true;
                    this.player.hudON = false;
                }
                else if (Time.timeScale == 0f && this.startMenu || this.mainMenu || this.optionsMenu)
                {
                    this.startMenu = false;
                    this.mainMenu = false;
                    this.optionsMenu = false;
                    this.fadeOut = true;
                }
            }
            // B steps back from options to the main page, or closes the menu from the main page.
            if (Input.GetButtonDown("B Button") && this.startMenu)
            {
                if (this.optionsMenu)
                {
                    this.optionsMenu = false;
                    this.mainMenu = true;
                }
                else
                {
                    this.startMenu = false;
                    this.mainMenu = false;
                    this.optionsMenu = false;
                    this.fadeOut = true;
                }
            }
            if (this.startMenu)
            {
                // fixedDeltaTime is not scaled by timeScale, so these advance by a fixed amount
                // each frame while time is frozen. At 0.02, alpha rises 0.1 a frame and reaches 1
                // in 10 frames, and the 0.5 cursor delay takes 25 frames.
                this.timer += Time.fixedDeltaTime;
                this.alpha += Time.fixedDeltaTime * 5;
                if (Input.GetButtonDown("Jump") || Input.GetButtonDown("Enter"))
                {
                    if (!this.aButtonDisabled)
                    {
                        this.aButton = true;
                    }
                }
                if (this.aButtonDisabled)
                {
                    this.aButton = false;
                    this.aButtonDisabled = false;
                }
            }
            else if (this.fadeOut && !this.startMenu && !this.optionsMenu && !this.mainMenu)
            {
                this.alpha -= Time.fixedDeltaTime * 5;
                // alpha is tested before the clamp below, so restoring happens on the frame it
                // crosses zero; timeScale stays 0 if gamePaused was set.
                if (this.alpha < 0f && Time.timeScale == 0f)
                {
                    this.fadeOut = false;
                    if (!this.gamePaused)
                    {
                        Time.timeScale = 1f;
                    }
                    AudioListener.pause = false;
                    this.canControl = true;
                    this.player.disableInput = false;
                    if (this.hudON)
                    {
                        this.player.hudON = true;
                    }
                    this.mainCamera.disableInput = false;
                }
            }
            if (this.alpha > 1f)
            {
                this.alpha = 1f;
            }
            else if (this.alpha < 0f)
            {
                this.alpha = 0f;
            }
        }
    }

    public void OnGUI()
    {
        // Drawn only while time is frozen, so the fade-out stays visible until Update restores
        // timeScale.
        if (Time.timeScale == 0f)
        {
            GUI.color = new Color(1f, 1f, 1f, this.alpha);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.vignetteTexture, ScaleMode.StretchToFill, this.alphaBlend);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.controlTexture, ScaleMode.ScaleToFit, this.alphaBlend);
            if (this.mainMenu)
            {
                // Each item draws its highlight texture and acts on a pending confirm press.
                if (this.currentInt == 0)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.resumeTexture, ScaleMode.ScaleToFit, this.alphaBlend);
                    if (this.aButton)
                    {
                        this.aButtonDisabled = true;
                        this.aButton = false;
                        this.mainMenu = false;
                        this.startMenu = false;
                        this.fadeOut = true;
                    }
                }
                if (this.currentInt == 1)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.optionsTexture, ScaleMode.ScaleToFit, this.alphaBlend);
                    if (this.aButton)
                    {
                        this.aButtonDisabled = true;
                        this.aButton = false;
                        this.mainMenu = false;
                        // currentInt stays 1, so the options page opens with Back highlighted.
                        this.optionsMenu = true;
                    }
                }
                if (this.currentInt == 2)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.quitTexture, ScaleMode.ScaleToFit, this.alphaBlend);
                    if (this.aButton)
                    {
                        this.aButtonDisabled = true;
                        this.aButton = false;
                        // Quit resets GameManager, lets the audio play again and loads the level named main.
                        GameManager.Reset();
                        AudioListener.pause = false;
                        Application.LoadLevel("main");
                    }
                }
            }
            else if (this.optionsMenu)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.optionsBoxTexture, ScaleMode.ScaleToFit, this.alphaBlend);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.invertTexture, ScaleMode.ScaleToFit, this.alphaBlend);
                if (!this.YaxisInvert)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.onTexture, ScaleMode.ScaleToFit, this.alphaBlend);
                }
                else
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.offTexture, ScaleMode.ScaleToFit, this.alphaBlend);
                }
                if (this.currentInt == 0)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.invertTextureActive, ScaleMode.ScaleToFit, this.alphaBlend);
                    if (this.aButton)
                    {
                        this.aButtonDisabled = true;
                        this.aButton = false;
                        if (!this.YaxisInvert)
                        {
                            this.YaxisInvert = true;
                        }
                        else
                        {
                            this.YaxisInvert = false;
                        }
                    }
                }
                if (this.currentInt == 1)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.backTexture, ScaleMode.ScaleToFit, this.alphaBlend);
                }
                // The toggle above already cleared aButton, so this fires only when an item other
                // than 0 is confirmed. It returns to the main page with currentInt still 1.
                if (this.aButton)
                {
                    this.aButtonDisabled = true;
                    this.aButton = false;
                    this.optionsMenu = false;
                    this.mainMenu = true;
                }
            }
            // OnGUI runs several times per frame, so the 0.5 timer, reset after each move, limits
            // a held stick to one step per delay.
            if (this.timer > 0.5f)
            {
                // Down past -0.5 moves to the next item, wrapping from the last (2 on main, 1 on
                // options) to 0; up below wraps from 0 to the last.
                if (Input.GetAxisRaw("Vertical") < -0.5f)
                {
                    if (this.currentInt == 2 && this.mainMenu)
                    {
                        this.currentInt = 0;
                        this.timer = 0f;
                    }
                    else if (this.currentInt == 1 && this.optionsMenu)
                    {
                        this.currentInt = 0;
                        this.timer = 0f;
                    }
                    else
                    {
                        this.currentInt++;
                        this.timer = 0f;
                    }
                }
                if (Input.GetAxisRaw("Vertical") > 0.5f)
                {
                    if (this.currentInt == 0 && this.mainMenu)
                    {
                        this.currentInt = 2;
                        this.timer = 0f;
                    }
                    else if (this.currentInt == 0 && this.optionsMenu)
                    {
                        this.currentInt = 1;
                        this.timer = 0f;
                    }
                    else
                    {
                        this.currentInt--;
                        this.timer = 0f;
                    }
                }
            }
        }
    }

    public void Main()
    {
        // Resets the GUI tint to opaque white.
        GUI.color = Color.white;
    }
}
