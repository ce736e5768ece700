/*
 * Runs a Unity player character. Each frame, Update reads input, builds a move direction from the
 * camera, applies gravity and jumping, carries the player along with any platform under it, and
 * moves it through the CharacterController. The same loop also handles HP, fall damage, death and
 * respawn at checkpoints, pausing, dodging and charged seed throws, and OnGUI draws the HUD from
 * the resulting state. Awake must run first: it finds the camera, intro, menu and aim objects and
 * fills the spawn tables that Update and Spawn index. During controller.Move, Unity calls
 * OnControllerColliderHit, which sets activePlatform; Update reads it after that Move and again on
 * the next frame.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The class needs a CharacterController on the same object. Nearly all of its per-frame state
/// lives in fields, in the movement object and in the jump object, and each frame's results feed
/// the next frame.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[AddComponentMenu("2D Platformer/Platformer Controller")]
[Serializable]
public class PlatformerController : MonoBehaviour
{
    /// <summary>
    /// Only when true do the D-pad inputs in Update cycle the player through the checkpoints.
    /// </summary>
    public bool debugMode = false;
    /// <summary>
    /// Cached in Awake; every position and rotation change goes through it.
    /// </summary>
    private Transform thisTransform;
    /// <summary>
    /// Update uses this camera's yaw to turn stick axes into a world-space move direction.
    /// </summary>
    private Transform mainCamera;
    private CameraScript mainCameraScript = null;
    /// <summary>
    /// Holds the camera's angles while its pitch is briefly zeroed, so they can be restored right
    /// after.
    /// </summary>
    private Vector3 originalRotation = Vector3.zero;
    private ThrowSeed throwSeed;
    /// <summary>
    /// Starts false. While false, stick and jump input read as zero. TakeDamage clears it for 0.5
    /// s, and Spawn sets it true after a respawn.
    /// </summary>
    public bool canControl = false;
    public PlatformerControllerMovement movement;
    public PlatformerControllerJumping jump;
    public CharacterController controller;
    public PlatformerPlayerAnimation playerAnimation;
    /// <summary>
    /// Cleared before each Move and set by OnControllerColliderHit if that Move lands on a flat
    /// surface. Non-null means the player stood on it during the last Move.
    /// </summary>
    private Transform activePlatform;
    /// <summary>
    /// The player's foot point in the platform's local space, saved after the last Move.
    /// Re-projecting it next frame shows how far the platform carried that point.
    /// </summary>
    private Vector3 activeLocalPlatformPoint = Vector3.zero;
    /// <summary>
    /// The same point in world space at save time. The difference from the re-projected point is
    /// the platform's motion for one frame.
    /// </summary>
    private Vector3 activeGlobalPlatformPoint = Vector3.zero;
    /// <summary>
    /// The platform's velocity from the last frame. ApplyJumping copies it into inAirVelocity so a
    /// jump keeps the platform's momentum.
    /// </summary>
    private Vector3 lastPlatformVelocity = Vector3.zero;
    private Vector3 newGlobalPlatformPoint = Vector3.zero;
    private Vector3 moveDistance = Vector3.zero;
    private Vector3 currentMovementOffset = Vector3.zero;
    private Vector3 jumpMoveDirection = Vector3.zero;
    private bool jumpButton = false;
    /// <summary>
    /// While true, ApplyGravity applies no gravity, so the player keeps its upward speed.
    /// </summary>
    private bool extraPowerJump = false;
    /// <summary>
    /// Current stick axes after the deadzone boost; zeroed when canControl is false.
    /// </summary>
    private float h = 0;
    private float v = 0;
    /// <summary>
    /// Last axis values above the 0.1 threshold; a dodge reuses them as its direction.
    /// </summary>
    private float lastH = 0;
    private float lastV = 0;
    /// <summary>
    /// True from the first airborne frame until landing. fallStartPosition and fallEndPosition
    /// record the heights at those two moments.
    /// </summary>
    private bool isFalling = false;
    private float fallStartPosition = 0;
    private float fallEndPosition = 0;
    /// <summary>
    /// On landing, damage equals the height dropped, but only if the drop exceeds this and the
    /// player was airborne over 1 s. Example: falling from y 50 to y 25 deals 25 damage.
    /// </summary>
    private float minDamageFallHeight = 20;
    /// <summary>
    /// OnGUI draws this many leaf textures. Leaves are needed to eat for healing, and Spawn ends
    /// the game when this is 0 or below at death.
    /// </summary>
    public int treeLeaves = 5;
    private int leavesEaten = 0;
    /// <summary>
    /// Set by Update on an X press; in this class only HasEatenLeaf clears it.
    /// </summary>
    private bool eatingLeaf = false;
    private float eatingLeafTimer = 0;
    /// <summary>
    /// Kept in 0–100; damage clamps it at 0. OnGUI shows one full heart per 20 HP plus a half heart
    /// for any remainder.
    /// </summary>
    public int playerHP = 100;
    private bool isDead = false;
    /// <summary>
    /// deathYPos, deathPos and deathRot place the ragdoll spawned in Spawn.
    /// </summary>
    private float deathYPos = 0.0f;
    private Vector3 deathPos = Vector3.zero;
    private Quaternion deathRot = Quaternion.identity;
    public bool drowning = false;
    private float curSmooth = 0;
    private float targetSpeed = 0;
    /// <summary>
    /// Set while the game is paused with Back; Update then returns before any gameplay.
    /// </summary>
    public bool disableInput = false;
    public bool hudON = true;
    private PlatformerController player = null;
    private GameObject seedLauncher = null;
    private GameObject newSeed = null;
    /// <summary>
    /// Cleared by a throw and set again after throwCooldownTime seconds of cooldown; OnGUI also
    /// uses it to choose the active or greyed seed icons.
    /// </summary>
    public bool canThrow = true;
    private float throwCooldownTime = 2;
    private float throwCooldownTimer = 0;
    /// <summary>
    /// Charge of the last released throw; ThrowDelay scales the seed's forward velocity by it.
    /// </summary>
    private float triggerForce = 0;
    /// <summary>
    /// triggerInput and triggerLastInput hold this frame's and the last frame's R-Trigger axis, to
    /// detect whether the pull is easing off.
    /// </summary>
    private float triggerInput = 0;
    private float triggerLastInput = 0;
    /// <summary>
    /// Seconds the trigger (triggerTotal) or mouse button (mouseTotal) has been held in the current
    /// charge.
    /// </summary>
    private float triggerTotal = 0;
    private float mouseTotal = 0;
    private bool releaseMouse = false;
    public float throwForce = 10;
    /// <summary>
    /// Fraction of throwForce given to the seed's upward component.
    /// </summary>
    private float forwardForce = 0.33f;
    private float tempForwardForce = 0f;
    public bool puzzlePlantOne = true;
    public bool throwingSeed = false;
    /// <summary>
    /// A throw has two phases: charging while holdTrigger is true, then one throw on the frame
    /// releaseTrigger is true, after which holdTrigger is set again.
    /// </summary>
    private bool holdTrigger = true;
    public bool releaseTrigger = false;
    /// <summary>
    /// True selects the puzzle-seed side and false the attack-seed side; the trigger axis direction
    /// and the mouse button pick it.
    /// </summary>
    private bool LRTrigger = true;
    private int i = 0;
    private float height;
    /// <summary>
    /// HUD scale against a 1050-pixel-high screen; e.g. at 1080 px it is about 1.029, so the 512 px
    /// HUD box becomes about 527 px.
    /// </summary>
    private float sizeChange;
    public Texture hudBg;
    public Texture heartFull;
    public Texture heartHalf;
    public Texture[] leaves;
    public Texture puzzlePlantOneSelectedActive;
    public Texture puzzlePlantOneSelected;
    public Texture puzzlePlantTwoSelectedActive;
    public Texture puzzlePlantTwoSelected;
    public Texture attackPlantOneSelectedActive;
    public Texture attackPlantOneSelected;
    private float soundEffectPitchRandomness = 0.05f;
    private float soundEffectVolumeRandomness = 0.5f;
    public AudioClip[] takeDamageSounds;
    public AudioClip exhaleSound;
    public AudioClip changeFruitSound;
    public AudioClip lowHPSound;
    /// <summary>
    /// Set once a looping low-HP sound exists; loopObject is that sound's object, which Update
    /// destroys when HP recovers.
    /// </summary>
    private bool loopCheck = false;
    private GameObject loopObject;
    public AudioClip epicMusic;
    private bool epicMusicOnceCheck = false;
    private StartMenu startMenu = null;
    private GameObject introCam;
    private IntroCamera introScript;
    /// <summary>
    /// Set while the D-pad up input is pressed in debug mode; the jump to the next checkpoint
    /// happens on release.
    /// </summary>
    private bool jumpCheckpoint = false;
    /// <summary>
    /// While true, Update runs its own dodge movement block in place of the normal input, gravity
    /// and jump steps.
    /// </summary>
    public bool dodge = false;
    public bool godMode = false;
    /// <summary>
    /// Heart opacity while HP is 40 or less, pulsed by Update with PingPong.
    /// </summary>
    private float alphaHeart = 1;
    /// <summary>
    /// Keeps the heartbeat from starting again every frame while HP stays low; cleared when HP
    /// rises above 40.
    /// </summary>
    private bool heartBeatOnceCheck = false;
    private GameObject bugBoss;
    private EnemyBoss bossScript;
    private bool endOfGame = false;
    private GameObject aim = null;
    private GroundAim aimScript = null;

    /// <summary>
    /// All HUD parts share a 512×512 box in the bottom-left corner, scaled by sizeChange, with
    /// offsets inside it given in unscaled pixels.
    /// </summary>
    public void OnGUI()
    {
        if (hudON)
        {
            // All leaf textures share one rect and are layered in order, so leaves must hold at
            // least treeLeaves entries. hudBg is drawn after them and so on top.
            for (i = 0; i < treeLeaves; i++)
            {
                Rect rect = new Rect(0, Screen.height - 512 * sizeChange, 512 * sizeChange, 512 * sizeChange);
                GUI.DrawTexture(rect, leaves[i], ScaleMode.ScaleToFit, true);
            }

            GUI.DrawTexture(new Rect(0, Screen.height - 512 * sizeChange, 512 * sizeChange, 512 * sizeChange), hudBg, ScaleMode.ScaleToFit, true);

            // 0.05 is 1/20, so this is one full heart per 20 HP. Example: HP 70 gives 3 full
            // hearts and a remainder of 10, which adds one half heart at the 4th slot.
            var fullHearts = Mathf.Floor(playerHP * 0.05f);
            var halfHearts = playerHP % 20;

            if (fullHearts > 0)
            {
                // At low HP the hearts take the pulsing alpha. Alpha is reset to 1 afterwards so
                // the textures drawn later stay opaque.
                if (playerHP <= 40)
                    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alphaHeart);

                for (i = 0; i < fullHearts; i++)
                    GUI.DrawTexture(new Rect(49 * sizeChange + (i * 55) * sizeChange, Screen.height - 512 * sizeChange + 433 * sizeChange, 64 * sizeChange, 64 * sizeChange), heartFull, ScaleMode.ScaleToFit, true);

                if (playerHP <= 40)
                    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
            }


            if (halfHearts > 0)
            {
                if (playerHP <= 40)
                    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alphaHeart);

                GUI.DrawTexture(new Rect(49 * sizeChange + fullHearts * 55 * sizeChange, Screen.height - 512 * sizeChange + 433 * sizeChange, 64 * sizeChange, 64 * sizeChange), heartHalf, ScaleMode.ScaleToFit, true);

                if (playerHP <= 40)
                    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
            }

            // canThrow picks the active icon set over the cooldown one, and puzzlePlantOne chooses
            // which puzzle seed icon shows.
            if (canThrow)
            {
                if (puzzlePlantOne)
                    GUI.DrawTexture(new Rect(49 * sizeChange, Screen.height - sizeChange * 512 + 309 * sizeChange, 128 * sizeChange, 128 * sizeChange), puzzlePlantOneSelectedActive, ScaleMode.ScaleToFit, true);
                else
                    GUI.DrawTexture(new Rect(97 * sizeChange, Screen.height - sizeChange * 512 + 337 * sizeChange, 128 * sizeChange, 128 * sizeChange), puzzlePlantTwoSelectedActive, ScaleMode.ScaleToFit, true);

                GUI.DrawTexture(new Rect(212 * sizeChange, Screen.height - 512 * sizeChange + 308 * sizeChange, 128 * sizeChange, 128 * sizeChange), attackPlantOneSelectedActive, ScaleMode.ScaleToFit, true);
            }
            else
            {
                if (puzzlePlantOne)
                    GUI.DrawTexture(new Rect(49 * sizeChange, Screen.height - 512 * sizeChange + 308 * sizeChange, 128 * sizeChange, 128 * sizeChange), puzzlePlantOneSelected, ScaleMode.ScaleToFit, true);
                else
                    GUI.DrawTexture(new Rect(97 * sizeChange, Screen.height - 512 * sizeChange + 337 * sizeChange, 128 * sizeChange, 128 * sizeChange), puzzlePlantTwoSelected, ScaleMode.ScaleToFit, true);

                GUI.DrawTexture(new Rect(212 * sizeChange, Screen.height - 512 * sizeChange + 309 * sizeChange, 128 * sizeChange, 128 * sizeChange), attackPlantOneSelected, ScaleMode.ScaleToFit, true);
            }
        }
    }

    /// <summary>
    /// Every Find here except the boss must succeed, since the results are dereferenced at once or
    /// later without checks.
    /// </summary>
    public void Awake()
    {
        Screen.showCursor = false;
        Screen.lockCursor = true;
        thisTransform = transform;
        height = Screen.height;
        // sizeChange is computed once, so a later change of screen height does not rescale the
        // HUD.
        sizeChange = (height / 1050);
        startMenu = (StartMenu)GameObject.Find("StartMenu").GetComponent("StartMenu");
        movement.direction = thisTransform.TransformDirection(Vector3.forward);
        controller = (CharacterController)GetComponent("CharacterController");
        playerAnimation = (PlatformerPlayerAnimation)GetComponent("PlatformerPlayerAnimation");
        seedLauncher = GameObject.Find("SeedLauncher");
        bugBoss = GameObject.Find("BugBoss_prefab");

        if (bugBoss)
            bossScript = (EnemyBoss)bugBoss.GetComponent("EnemyBoss");

        mainCamera = GameObject.Find("MainCamera").transform;
        mainCameraScript = (CameraScript)GameObject.Find("MainCamera").GetComponent("CameraScript");
        introCam = GameObject.Find("IntroCamera");
        introScript = (IntroCamera)introCam.GetComponent("IntroCamera");
        // Five checkpoints indexed by GameManager.checkPoint (0–4); rotations are Euler angles in
        // degrees.
        spawnPointsPos = new Vector3[] { new Vector3(-190, 21.5f, 124), new Vector3(-97, 21.5f, 122), new Vector3(-29, 21.5f, 170), new Vector3(26, 21, 133), new Vector3(5, 22.5f, 56.5f) };
        spawnPointsRot = new Vector3[] { new Vector3(0, 90, 0), new Vector3(0, 90, 0), new Vector3(0, 90, 0), new Vector3(0, 180, 0), new Vector3(0, 180, 0) };
        aim = GameObject.Find("ProjectorParent");
        aimScript = (GroundAim)aim.GetComponent("GroundAim");
    }

    /// <summary>
    /// Started once by Update when HP reaches 0, because isDead blocks a second start. It leaves a
    /// ragdoll where the player died and then either ends the game or respawns at the current
    /// checkpoint.
    /// </summary>
    public IEnumerator Spawn()
    {
        canControl = false;
        // Raises the ragdoll to half the player's Y scale plus 0.3 above its position, and offsets
        // it 0.8 on X.
        deathYPos = thisTransform.position.y + thisTransform.localScale.y * 0.5f + 0.3f;
        deathPos = new Vector3(thisTransform.position.x + 0.8f, deathYPos, thisTransform.position.z);
        deathRot = thisTransform.rotation;
        drowning = false;
        movement.verticalSpeed = 0;
        // The player is moved 200 units down rather than disabled, so the object and this
        // coroutine stay active while the ragdoll is shown.
        thisTransform.position = thisTransform.position + new Vector3(0, -200, 0);

        // Spawned the dead player model ragdoll
        Instantiate(Resources.Load("_Prefabs/MainCharacter_Ragdoll_prefab"), deathPos, deathRot);

        // Game over check
        if (treeLeaves <= 0)
        {
            // Out of leaves: shows the game-over prefab, and GameOver reloads the level two
            // seconds later.
            Instantiate(Resources.Load("_Prefabs/GameOver"));
            GameManager.playerKilled = true;
            StartCoroutine(GameOver());
            yield break;
        }
        else
        {
            GameManager.playerKilled = true;
            // playerKilled stays true for the 3 s before respawn; isDead and canControl are
            // restored only after the teleport.
            yield return new WaitForSeconds(3);
            thisTransform.position = spawnPointsPos[GameManager.checkPoint];
            thisTransform.rotation = Quaternion.Euler(spawnPointsRot[GameManager.checkPoint]);
            mainCameraScript.tiltUpDown = false;
            playerHP = 100;
            hudON = true;
            isDead = false;
            GameManager.playerKilled = false;
            canControl = true;
        }
    }

    /// <summary>
    /// Waits 2 s, clears the game state and reloads the "main" scene.
    /// </summary>
    public IEnumerator GameOver()
    {
        yield return new WaitForSeconds(2);
        GameManager.playerKilled = false;
        GameManager.Reset();
        Application.LoadLevel("main");
    }

    /// <summary>
    /// Update starts this once, guarded by endOfGame: 10 s after the boss dies the end screen
    /// appears, and 4.5 s later the level reloads.
    /// </summary>
    public IEnumerator EndOfGame()
    {
        yield return new WaitForSeconds(10);
        Instantiate(Resources.Load("_Prefabs/EndOfGame"));
        yield return new WaitForSeconds(4.5f);
        GameManager.Reset();
        Application.LoadLevel("main");
    }

    /// <summary>
    /// Does nothing in god mode. Otherwise it locks control for 0.5 s, plays a random hurt sound
    /// and subtracts damage with HP clamped at 0. Death itself is handled by Update.
    /// </summary>
    public IEnumerator TakeDamage(int damage)
    {
        if (!godMode) //when the godmode is active, the player does not take any damage
        {
            SetControllable(false);
            playerAnimation.TakeDamage();

            //Play the sound effect
            audio.clip = takeDamageSounds[UnityEngine.Random.Range(0, takeDamageSounds.Length)];
            // Pitch varies randomly between 0.95 and 1.05 with the 0.05 randomness.
            audio.pitch = UnityEngine.Random.Range(1.0f - soundEffectPitchRandomness, 1.0f + soundEffectPitchRandomness);
            audio.volume = 1;
            audio.Play();

            //Take damage and add the thump animation
            playerHP -= damage;

            if (playerHP < 0)
                playerHP = 0;

            yield return new WaitForSeconds(0.5f);

            SetControllable(true);
        }
    }

    /// <summary>
    /// Unlike TakeDamage, this ignores godMode and does not lock control; it only lowers HP,
    /// clamped at 0, and plays a hurt sound.
    /// </summary>
    public void Drown(int damage)
    {
        playerHP -= damage;

        //Play the sound effect
        audio.clip = takeDamageSounds[UnityEngine.Random.Range(0, takeDamageSounds.Length)];
        audio.pitch = UnityEngine.Random.Range(1.0f - soundEffectPitchRandomness, 1.0f + soundEffectPitchRandomness);
        audio.volume = 1;
        audio.Play();

        if (playerHP < 0)
            playerHP = 0;
    }

    /// <summary>
    /// Called from Update before ApplyGravity and ApplyJumping. It sets movement.direction, speed
    /// and isMoving from input, records fall heights, and adds in-air steering.
    /// </summary>
    public void UpdateSmoothedMovementDirection()
    {
        h = Input.GetAxis("Horizontal");
        v = Input.GetAxis("Vertical");

        if (!canControl)
        {
            h = 0;
            v = 0;
        }

        // Either axis past 0.1 counts as moving. Inside that, a positive axis between 0.05 and
        // 0.15 is multiplied by 4; e.g. 0.12 becomes 0.48.
        if (Mathf.Abs(h) > 0.1f || Mathf.Abs(v) > 0.1f)
        {
            movement.isMoving = true;

            // Minimum deadzone for analog sticks
            if (h > 0.05f && h < 0.15f)
                h *= 4;

            if (v > 0.05f && v < 0.15f)
                v *= 4;

            lastH = h;
            lastV = v;
        }
        else
        {
            // Below the threshold, direction and speed drop to zero at once, with no smoothing.
            movement.direction = Vector3.zero;
            movement.speed = 0;
            movement.isMoving = false;
        }

        if (movement.isMoving)
        {
            // Zeroing the camera's pitch before TransformDirection keeps a camera looking up or
            // down from tilting the move direction. The angles are restored right after.
            originalRotation = mainCamera.transform.eulerAngles;
            mainCamera.transform.eulerAngles = new Vector3(0, mainCamera.transform.eulerAngles.y, mainCamera.transform.eulerAngles.z);
            movement.direction = new Vector3(h, 0, v);
            movement.direction = mainCamera.transform.TransformDirection(movement.direction);
            mainCamera.transform.eulerAngles = originalRotation;
        }

        // Landing frame: this is the only frame where hangTime still holds the full air time, so
        // fall damage is checked here before hangTime resets.
        if (controller.isGrounded)
        {
            if (isFalling)
            {
                isFalling = false;
                fallEndPosition = thisTransform.position.y;
            }

            if (movement.hangTime > 1 && fallStartPosition - fallEndPosition > minDamageFallHeight)
                StartCoroutine(TakeDamage((int)(fallStartPosition - fallEndPosition)));

            curSmooth = movement.speedSmoothing * Time.deltaTime;
            // Stick magnitude capped at 1; e.g. full diagonal (1,1) gives 1.414, which is capped
            // to 1, then scaled by runSpeed. Speed eases toward it by speedSmoothing × deltaTime
            // each frame.
            targetSpeed = Mathf.Min(Mathf.Sqrt(h * h + v * v), 1.0f);

            if (canControl)
                targetSpeed *= movement.runSpeed;

            movement.speed = Mathf.Lerp(movement.speed, targetSpeed, curSmooth);
            movement.hangTime = 0;
        }
        else
        {
            // First airborne frame: the height here is the start of the fall.
            if (!isFalling)
            {
                isFalling = true;
                fallStartPosition = thisTransform.position.y;
            }

            movement.hangTime += Time.deltaTime;

            // The in-air push uses only the sign of each axis, so any stick tilt gives full
            // acceleration and an axis at rest gives none. This adds up every frame until the
            // player lands, where it is reset.
            if (movement.isMoving)
                movement.inAirVelocity += new Vector3(h == 0 ? 0 : Mathf.Sign(h), 0, v == 0 ? 0 : Mathf.Sign(v)) * Time.deltaTime * movement.inAirControlAcceleration;
        }
    }

    /// <summary>
    /// A jump happens only once repeatTime has passed since the last jump, and only if the jump
    /// press stamped in lastButtonTime is less than timeout seconds old. So a press just before
    /// landing still jumps.
    /// </summary>
    public void ApplyJumping()
    {
        if (jump.lastTime + jump.repeatTime > Time.time)
            return;

        if (controller.isGrounded && jump.enabled && Time.time < jump.lastButtonTime + jump.timeout)
        {
            // Runs after ApplyGravity in Update, so this speed is not overwritten the same frame.
            movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
            movement.inAirVelocity = lastPlatformVelocity;
            // The DidJump message reaches this class's DidJump, which marks the jump and consumes
            // the button press.
            SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
            mainCameraScript.RubberCam(1, thisTransform.position);
        }
    }

    /// <summary>
    /// Reads the jump button, marks the apex, and either holds upward speed for the extra power
    /// jump or applies gravity, capped at maxFallSpeed.
    /// </summary>
    public void ApplyGravity()
    {
        jumpButton = Input.GetButton("Jump");

        if (!canControl)
            jumpButton = false;

        // The first frame that vertical speed is no longer positive during a jump is the apex.
        if (jump.jumping && !jump.reachedApex && !(movement.verticalSpeed > 0f))
        {
            jump.reachedApex = true;
            SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
        }

        // Holding jump while rising, below the start height plus extraHeight, and not hitting a
        // ceiling keeps gravity off, so the jump rises higher for as long as the button is held.
        extraPowerJump = jump.jumping && movement.verticalSpeed > 0f && jumpButton && thisTransform.position.y < jump.lastStartHeight + jump.extraHeight && !IsTouchingCeiling();

        if (extraPowerJump)
            return;
        else
        {
            // On the ground, speed is reset to one frame of gravity so the controller keeps
            // pressing into the floor, instead of gravity piling up.
            if (controller.isGrounded)
                movement.verticalSpeed = -movement.gravity * Time.deltaTime;
            else
                movement.verticalSpeed -= movement.gravity * Time.deltaTime;

            movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
        }
    }

    /// <summary>
    /// From v² = 2gh. Example: height 1 and gravity 20 give √40 ≈ 6.32 upward.
    /// </summary>
    public float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
        return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
    }

    /// <summary>
    /// Setting lastButtonTime to -10 consumes the buffered press, so the same press cannot jump
    /// again within the timeout.
    /// </summary>
    public void DidJump()
    {
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = thisTransform.position.y;
        jump.lastButtonTime = -10;
    }

    /// <summary>
    /// Nothing runs until the intro is skipped or done. The pause toggle comes before the
    /// disableInput return, so Back can also unpause.
    /// </summary>
    public void Update()
    {
        if (introScript.skipIntro || introScript.temple4Done)
        {
            if (Input.GetButtonDown("Back") && !startMenu.startMenu)
                if (Time.timeScale == 1)
                {
                    Time.timeScale = 0;
                    disableInput = true;
                }
                else
                {
                    Time.timeScale = 1;
                    disableInput = false;
                }

            // Checked before the pause return, so the end sequence starts even while paused.
            if (GameManager.bossDead && !endOfGame)
            {
                endOfGame = true;
                StartCoroutine(EndOfGame());
            }

            if (disableInput)
                return;

            // Epic music
            if (!epicMusicOnceCheck && bossScript.SprayAttack)
            {
                PlaySound(epicMusic, transform, 0.8f, true);
                epicMusicOnceCheck = true;
            }

            // Drop the lowHP sound effect
            if (loopCheck && !heartBeatOnceCheck)
                Destroy(loopObject);

            //lowers alpha on hearts when health is low
            if (playerHP <= 40)
            {
                // PingPong of time × 4 over length 1 moves alpha 0→1 in 0.25 s and back, a 0.5 s
                // pulse.
                alphaHeart = Mathf.PingPong(Time.time * 4, 1.0f);

                if (!heartBeatOnceCheck)
                    playHeartBeat();
            }

            //when HP goes above 40
            if (playerHP > 40 && heartBeatOnceCheck)
                heartBeatOnceCheck = false;


            // Take fall damage / Kill the player after drowning
            if (playerHP <= 0 && !isDead)
            {
                isDead = true;
                StartCoroutine(Spawn());
            }


            // Dodge
            if (Input.GetButtonDown("B Button") && !dodge && !drowning)
                if (Mathf.Abs(h) > 0.1f || Mathf.Abs(v) > 0.1f)
                    if (controller.isGrounded)
                    {
                        h = lastH;
                        v = lastV;

                        playerAnimation.StartCoroutine(playerAnimation.Dodge());
                        dodge = true;
                    }

            // While dodging, no input, gravity or jump is applied. h and v keep their dodge
            // values, isMoving is forced true, verticalSpeed keeps its last value, and the player
            // runs at runSpeed toward the dodge direction through the same move steps as below.
            if (dodge)
            {
                movement.isMoving = true;

                if (movement.isMoving)
                {
                    originalRotation = mainCamera.transform.eulerAngles;
                    mainCamera.transform.eulerAngles = new Vector3(0, mainCamera.transform.eulerAngles.y, mainCamera.transform.eulerAngles.z);
                    movement.direction = new Vector3(h, 0, v);
                    movement.direction = mainCamera.transform.TransformDirection(movement.direction);
                    mainCamera.transform.eulerAngles = originalRotation;
                }

                if (controller.isGrounded)
                {
                    if (isFalling)
                    {
                        isFalling = false;
                        fallEndPosition = thisTransform.position.y;
                    }

                    if (movement.hangTime > 1 && fallStartPosition - fallEndPosition > minDamageFallHeight)
                        StartCoroutine(TakeDamage((int)(fallStartPosition - fallEndPosition)));

                    curSmooth = movement.speedSmoothing * Time.deltaTime;
                    targetSpeed = Mathf.Min(Mathf.Sqrt(h * h + v * v), 1.0f);
                    targetSpeed *= movement.runSpeed;
                    movement.speed = Mathf.Lerp(movement.speed, targetSpeed, curSmooth);
                    movement.hangTime = 0;
                }
                else
                {
                    if (!isFalling)
                    {
                        isFalling = true;
                        fallStartPosition = thisTransform.position.y;
                    }

                    movement.hangTime += Time.deltaTime;

                    if (movement.isMoving)
                        movement.inAirVelocity += new Vector3(h == 0 ? 0 : Mathf.Sign(h), 0, v == 0 ? 0 : Mathf.Sign(v)) * Time.deltaTime * movement.inAirControlAcceleration;
                }

                // Move with platforms
                if (activePlatform != null)
                {
                    // Use the center of the lower most point of the CC
                    newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
                    moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
                    thisTransform.position = thisTransform.position + moveDistance;
                    lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
                }
                else
                    lastPlatformVelocity = Vector3.zero;

                // Cleared so that only a hit during this Move can set it again.
                activePlatform = null;
                Vector3 lastPosition = thisTransform.position;
                // Sum of the horizontal move, vertical speed and in-air velocity, in units per
                // second, turned into this frame's displacement.
                currentMovementOffset = (movement.direction * movement.speed) + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;
                currentMovementOffset *= Time.deltaTime;
                movement.collisionFlags = controller.Move(currentMovementOffset);

                // Setting the velocity
                movement.velocity = (thisTransform.position - lastPosition) / Time.deltaTime;

                // Save the newly found position of the platform
                if (activePlatform != null)
                {
                    // Saved after the move for the carry step on the next frame.
                    activeGlobalPlatformPoint = thisTransform.position;
                    activeLocalPlatformPoint = activePlatform.InverseTransformPoint(thisTransform.position);
                }

                // Rotate the character and look toward it's target
                if (movement.direction.sqrMagnitude > 0.01f)
                    thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, Quaternion.LookRotation(movement.direction), Time.deltaTime * movement.rotationSmoothing);


                if (controller.isGrounded)
                {
                    // On landing, in-air velocity is cleared before jumpMoveDirection is computed,
                    // so that value holds only the ground move. A landing while moving stops
                    // horizontal motion.
                    movement.inAirVelocity = Vector3.zero;
                    if (jump.jumping)
                    {
                        jump.jumping = false;
                        SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
                        mainCameraScript.RubberCam(2, thisTransform.position);
                        jumpMoveDirection = (movement.direction * movement.speed) + movement.inAirVelocity;
                        if (jumpMoveDirection.sqrMagnitude > 0.01f)
                        {
                            movement.direction = Vector3.zero;
                            movement.speed = 0;
                        }
                    }
                }
            }

            // Drop down checkpoints dpad up
            if (Input.GetAxis("D-pad up") > 0.05f && debugMode || Input.GetButtonDown("D-pad up keyboard") && debugMode)
                jumpCheckpoint = true;

            if (Input.GetAxis("D-pad up") == 0 && debugMode && jumpCheckpoint || Input.GetButtonDown("D-pad up keyboard") && debugMode && jumpCheckpoint)
            {
                // Cycles through the five checkpoints, wrapping from 4 back to 0.
                if (GameManager.checkPoint == 4)
                    GameManager.checkPoint = 0;
                else
                    GameManager.checkPoint++;

                movement.verticalSpeed = 0;
                thisTransform.position = spawnPointsPos[GameManager.checkPoint];
                thisTransform.rotation = Quaternion.Euler(spawnPointsRot[GameManager.checkPoint]);
                jumpCheckpoint = false;
            }

            // Eat a leaf / heal  the player by one heart
            if ((Input.GetButtonDown("X Button") && treeLeaves > 0) && !eatingLeaf && canControl && playerHP < 100)
                eatingLeaf = true;

            // Jumping
            if (Input.GetButtonDown("Jump") && canControl && !dodge)
            {
                // Stamps the press time; ApplyJumping jumps if the player is grounded within
                // jump.timeout of this.
                jump.lastButtonTime = Time.time;
            }

            // Order matters: direction, then gravity, then jump, so a jump's speed survives to the
            // Move. The steps after mirror the dodge block.
            if (!dodge)
            {
                UpdateSmoothedMovementDirection();
                ApplyGravity();
                ApplyJumping();

                // Move with platforms
                if (activePlatform != null)
                {
                    // Use the center of the lower most point of the CC
                    newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
                    moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
                    thisTransform.position = thisTransform.position + moveDistance;
                    lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
                }
                else
                    lastPlatformVelocity = Vector3.zero;

                activePlatform = null;
                Vector3 lastPosition = thisTransform.position;
                currentMovementOffset = (movement.direction * movement.speed) + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;
                currentMovementOffset *= Time.deltaTime;
                movement.collisionFlags = controller.Move(currentMovementOffset);

                // Setting the velocity
                movement.velocity = (thisTransform.position - lastPosition) / Time.deltaTime;

                // Save the newly found position of the platform
                if (activePlatform != null)
                {
                    activeGlobalPlatformPoint = thisTransform.position;
                    activeLocalPlatformPoint = activePlatform.InverseTransformPoint(thisTransform.position);
                }

                // Rotate the character and look toward it's target
                if (movement.direction.sqrMagnitude > 0.01f)
                    thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, Quaternion.LookRotation(movement.direction), Time.deltaTime * movement.rotationSmoothing);


                if (controller.isGrounded)
                {
                    movement.inAirVelocity = Vector3.zero;

                    if (jump.jumping)
                    {
                        jump.jumping = false;
                        SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
                        mainCameraScript.RubberCam(2, thisTransform.position);
                        jumpMoveDirection = (movement.direction * movement.speed) + movement.inAirVelocity;
                        if (jumpMoveDirection.sqrMagnitude > 0.01f)
                        {
                            movement.direction = Vector3.zero;
                            movement.speed = 0;
                        }
                    }
                }
            }

            if (Input.GetButtonDown("Left Bump"))
            {
                puzzlePlantOne = !puzzlePlantOne;
                PlaySound(changeFruitSound, transform, 0.3f, false);
            }

            // Seed attacks - Press R-Bumper or L-Bumper to throw a seed - Hold the Trigger to throw a stronger seed - Release to throw
            if (!canThrow)
                throwCooldownTimer += Time.deltaTime;

            if (!canThrow && throwCooldownTimer >= throwCooldownTime)
            {
                canThrow = true;
                throwCooldownTimer = 0;
            }

            // A positive L-Trigger axis or the right mouse button selects the puzzle side; a
            // negative R-Trigger axis or the left mouse selects the attack side. Switching resets
            // the running charge.
            if ((Input.GetAxis("L-Trigger") > 0) && !LRTrigger)
            {
                LRTrigger = true;
                triggerInput = 0;
                triggerLastInput = 0;
                triggerTotal = 0;
            }
            else if ((Input.GetAxis("R-Trigger") < 0) && LRTrigger)
            {
                LRTrigger = false;
                triggerInput = 0;
                triggerLastInput = 0;
                triggerTotal = 0;
            }
            else if (Input.GetButtonDown("R-Mouse") && !LRTrigger)
            {
                LRTrigger = true;
                mouseTotal = 0;
            }
            else if (Input.GetButtonDown("L-Mouse") && LRTrigger)
            {
                LRTrigger = false;
                mouseTotal = 0;
            }

            // Mouse charge is the number of seconds either button is held.
            if ((Input.GetButton("L-Mouse") || Input.GetButton("R-Mouse")) && holdTrigger && canThrow)
                mouseTotal += Time.deltaTime;

            if (Input.GetButtonUp("L-Mouse") || Input.GetButtonUp("R-Mouse"))
                if (canThrow)
                {
                    // Charge over 1 becomes 0.85 and under 0.1 becomes 0.1, then gains 35%.
                    // Examples: 0.5 s gives 0.675, 2 s gives 1.1475, a tap gives 0.135.
                    if (mouseTotal > 1 || mouseTotal < -1)
                        mouseTotal = 0.85f;
                    else if (mouseTotal < 0.1f && mouseTotal > -0.1f)
                        mouseTotal = 0.1f;

                    mouseTotal += mouseTotal * 0.35f;
                    triggerForce = mouseTotal;
                    mouseTotal = 0;
                    // Moves to the throw phase; the next frame's releaseTrigger branch throws.
                    releaseTrigger = true;
                    holdTrigger = false;
                }

            if (holdTrigger && canThrow)
            {
                triggerInput = Input.GetAxis("R-Trigger");

                // Leaves Update when the trigger is at rest and nothing is charging; only throw
                // handling follows.
                if (triggerInput == 0 && triggerLastInput == 0)
                    return;

                // The charge grows while the pull on the selected side holds or deepens. Any
                // easing of the pull counts as a release and finishes the charge with the same
                // clamp and 35% boost as the mouse.
                if (LRTrigger && !(triggerInput < triggerLastInput) && triggerInput > 0)
                {
                    // Holding R-Trigger
                    triggerTotal += Time.deltaTime;
                    triggerLastInput = triggerInput;
                }
                else if (!LRTrigger && !(triggerInput > triggerLastInput) && triggerInput < 0)
                {
                    // Holding L Trigger
                    triggerTotal += Time.deltaTime;
                    triggerLastInput = triggerInput;
                }
                else
                {
                    // Letting go of the triggers
                    if (triggerTotal > 1 || triggerTotal < -1)
                        triggerTotal = 0.85f;
                    else if (triggerTotal < 0.1f && triggerTotal > -0.1f)
                        triggerTotal = 0.1f;

                    triggerTotal += triggerTotal * 0.35f;
                    triggerForce = triggerTotal;
                    triggerInput = 0;
                    triggerLastInput = 0;
                    triggerTotal = 0;
                    releaseTrigger = true;
                    holdTrigger = false;
                }
            }
            else if (releaseTrigger)
            {
                // Each branch clears canThrow, so at most one seed is thrown per release. The side
                // and puzzlePlantOne choose the prefab.
                if (LRTrigger && puzzlePlantOne && canThrow) // R-trigger/R-Bumper with puzzle plant selected 1
                {
                    //Seed Launch Animation
                    throwingSeed = true;
                    canThrow = false;
                    StartCoroutine(ThrowDelay("_Prefabs/PuzzleSeedOne_prefab"));
                    releaseTrigger = false;
                    holdTrigger = true;
                }

                if (LRTrigger && !puzzlePlantOne && canThrow) // R-trigger/R-Bumper with puzzle plant selected 2
                {
                    //Seed Launch Animation
                    throwingSeed = true;
                    canThrow = false;
                    StartCoroutine(ThrowDelay("_Prefabs/PuzzleSeedTwo_prefab"));

                    releaseTrigger = false;
                    holdTrigger = true;
                }

                if (!LRTrigger && canThrow) // L-trigger/L-Bumper for attack plant seed
                {
                    //Seed Launch Animation
                    throwingSeed = true;
                    canThrow = false;
                    StartCoroutine(ThrowDelay("_Prefabs/AttackSeedOne_prefab"));

                    releaseTrigger = false;
                    holdTrigger = true;
                }
            }
        }
    }

    /// <summary>
    /// Plays the exhale at once and spawns the seed 0.3 s later at the launcher. Seed velocity in
    /// launcher space is up throwForce × forwardForce and forward triggerForce × throwForce.
    /// </summary>
    public IEnumerator ThrowDelay(string seedObject)
    {
        audio.PlayOneShot(exhaleSound);

        // While drowning, the second puzzle seed is thrown with fixed, stronger forces. These are
        // restored after the throw, whatever drowning is by then; triggerForce is set to 0
        // instead of its old value.
        bool drowningThrow = drowning && seedObject == "_Prefabs/PuzzleSeedTwo_prefab";
        if (drowningThrow)
        {
            tempForwardForce = forwardForce;
            forwardForce = 1;
            triggerForce = 4;
        }

        yield return new WaitForSeconds(0.3f);

        //Spawn seed
        newSeed = (GameObject)Instantiate(Resources.Load(seedObject), seedLauncher.transform.position, seedLauncher.transform.rotation);
        // Example: throwForce 10, forwardForce 0.33 and triggerForce 0.675 give a local velocity
        // of (0, 3.3, 6.75).
        newSeed.rigidbody.velocity = seedLauncher.transform.TransformDirection(new Vector3(0, throwForce * forwardForce, triggerForce * throwForce));

        if (drowningThrow)
        {
            forwardForce = tempForwardForce;
            triggerForce = 0;
        }
    }

    /// <summary>
    /// Unity calls this during controller.Move. Upward hits are ignored; a mostly downward move (y
    /// below -0.9) onto a near-level surface (normal y above 0.9) marks that collider as the
    /// platform to ride.
    /// </summary>
    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.moveDirection.y > 0.01f)
            return;

        if (hit.moveDirection.y < -0.9f)
            if (hit.normal.y > 0.9f)
                activePlatform = hit.collider.transform;
    }

    /// <summary>
    /// Starts the looping low-HP sound at volume 3 and marks it as started.
    /// </summary>
    public void playHeartBeat()
    {
        PlaySound(lowHPSound, transform, 3, true);
        heartBeatOnceCheck = true;
    }

    /// <summary>
    /// Plays the clip on a new child object of tf. One-shot sounds are destroyed 0.1 s after the
    /// clip ends; loops stay until destroyed, and a low-HP loop is stored so Update can remove it.
    /// </summary>
    public void PlaySound(AudioClip sound, Transform tf, float clipVolume, bool loop)
    {
        GameObject soundPlayer = new GameObject("Temporary GameObject (Sound)");
        soundPlayer.AddComponent(typeof(AudioSource));
        soundPlayer.audio.clip = sound;
        soundPlayer.audio.maxVolume = clipVolume;
        soundPlayer.audio.volume = clipVolume;
        soundPlayer.audio.pitch = 1;
        soundPlayer.audio.loop = loop;
        soundPlayer.transform.parent = tf;
        soundPlayer.transform.position = tf.position;
        soundPlayer.audio.Play();

        if (!loop)
            Destroy(soundPlayer, sound.length + 0.1f);
        else if (loop && soundPlayer.audio.clip == lowHPSound)
        {
            loopCheck = true;
            loopObject = soundPlayer;
        }
    }

    /// <summary>
    /// Five-entry tables filled in Awake, indexed by GameManager.checkPoint.
    /// </summary>
    private Vector3[] spawnPointsPos;
    private Vector3[] spawnPointsRot;

    //////////////////////////////////////////////////////
    // MAINTAINED PROPERTIES
    //////////////////////////////////////////////////////

    ///
    /// This will return the character's current speed.
    ///
    public float GetSpeed()
    {
        return movement.speed;
    }

    ///
    /// This will return the velocity the character moved with
    /// during the last frame.
    ///
    public Vector3 GetVelocity()
    {
        return movement.velocity;
    }

    ///
    /// This will return true when the character is moving.
    ///
    public bool IsMoving()
    {
        return movement.isMoving;
    }

    ///
    /// Returns true if the character is jumping
    ///
    public bool IsJumping()
    {
        return jump.jumping;
    }

    /// <summary>
    /// Reads the flags from the last controller.Move; ApplyGravity uses this to end an extra power
    /// jump at a ceiling.
    /// </summary>
    public bool IsTouchingCeiling()
    {
        return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
    }

    ///
    /// Returns a vector3 representation of the direction the player is moving.
    ///
    public Vector3 GetDirection()
    {
        return movement.direction;
    }

    ///
    /// Returns the amount of time the character has been in the air.
    ///
    public float GetHangTime()
    {
        return movement.hangTime;
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; it tags the object
    /// "Player".
    /// </summary>
    public void Reset()
    {
        gameObject.tag = "Player";
    }

    ///
    /// Sets whether the player can be controlled.
    ///
    public void SetControllable(bool controllable)
    {
        canControl = controllable;
    }

    public bool IsDead()
    {
        return isDead;
    }

    /// <summary>
    /// EatingLeaf and HasEatenLeaf form a handshake: EatingLeaf reports the request set in Update,
    /// and HasEatenLeaf clears it.
    /// </summary>
    public bool EatingLeaf()
    {
        return eatingLeaf;
    }

    public void HasEatenLeaf()
    {
        eatingLeaf = false;
    }

    public void Main()
    { }
}
