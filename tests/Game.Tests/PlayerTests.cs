// Pause menu, movement and camera, dodge, eating a leaf, the HUD, aiming and throwing.
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test here starts with the menu skipped
    /// and play already running.
    /// </summary>
    public PlayerTests() : base(skipMenu: true) { InGame(); }

    [Fact]
    public void Pause_menu_freezes_the_game_and_its_options_invert_the_camera()
    {
        var menu = Get<StartMenu>("StartMenu");
        var camera = Get<CameraScript>("MainCamera");
        Press("Start");
        // One Start press pauses everything at once: time stops, audio pauses, player and camera
        // ignore input and the HUD hides. The end of the test checks that each of these is undone.
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause && Player.disableInput && camera.disableInput && !Player.hudON);
        Wait(30);
        // Thirty frames after pausing, the vignette has faded fully in.
        Assert.Equal(1f, Engine.Draws.First(d => d.texture.name == "vignetteTexture").color.a, 3);
        // From the first entry, one frame of down on the vertical stick selects options and Jump
        // opens its box. Up and then Jump inside that box turns on Y inversion.
        Stick("Vertical", -1, 1);
        Press("Jump");
        Assert.Contains("optionsBoxTexture", Drawn());
        Wait(30);
        Stick("Vertical", 1, 1);
        Press("Jump");
        Assert.True(menu.YaxisInvert);
        // B steps back out of the options box to the pause list. Play is checked as resumed 10
        // frames after the final Start.
        Press("B Button");
        Assert.Contains("resumeTexture", Drawn());
        Press("B Button");
        Press("Start");
        Wait(10);
        Assert.Equal(1, Time.timeScale);
        Assert.True(!AudioListener.pause && !Player.disableInput && !camera.disableInput && Player.hudON);
    }

    [Fact]
    public void Player_walks_jumps_and_lands_with_the_camera_following()
    {
        var camera = GameObject.Find("MainCamera").transform;
        Stick("Horizontal", 1, 50);
        Assert.True(Logged("anim MainCharacter play run"));
        // Horizontal input moves the hero along z, down from its start, while x stays within 0.1
        // of -190.
        Assert.True(Hero.position.z < 118 && Mathf.Abs(Hero.position.x + 190) < 0.1f);
        Assert.True(Vector3.Distance(camera.position, Hero.position) < 10);
        Press("Jump", 10);
        Assert.True(Logged("anim MainCharacter play jump"));
        Assert.True(Hero.position.y > 22);
        Wait(60);
        Assert.True(Logged("anim MainCharacter play jumpLand"));
        // After landing, the hero rests at a ground height of 21, to three decimals.
        Assert.Equal(21, Hero.position.y, 3);
        Run("axis Horizontal 1");
        Press("Jump", 10);
        // A jump made with Horizontal held gets air velocity on x only; z stays zero.
        Assert.NotEqual(0, Player.movement.inAirVelocity.x);
        Assert.Equal(0, Player.movement.inAirVelocity.z);
    }

    [Fact]
    public void Dodge_takes_control_for_a_moment_and_grants_invulnerability()
    {
        Run("axis Horizontal 1");
        Wait(5);
        // A dodge needs movement, so Horizontal is held for 5 frames before B is pressed.
        Press("B Button", 1);
        Assert.True(Logged("anim MainCharacter play dodge"));
        Assert.False(Player.canControl);
        Assert.True(Player.godMode);
        Wait(20);
        Assert.True(Player.canControl && !Player.dodge);
        // Invulnerability outlasts the lost control: it is still on 120 frames after the press and
        // gone by 132.
        Wait(100);
        Assert.True(Player.godMode);
        Wait(12);
        Assert.False(Player.godMode);
    }

    [Fact]
    public void Eating_a_leaf_heals_and_removes_a_fly_trail_piece()
    {
        Player.playerHP = 50;
        // Eating needs missing HP, so HP is set to 50 first; control is lost for the whole eat.
        Press("X Button", 1);
        Assert.False(Player.canControl);
        Wait(28);
        Assert.Equal(5, Player.treeLeaves);
        // On the 29th frame after the press the leaves drop from 5 to 4. One frame later the trail
        // piece numbered with the old count is gone and the next one remains.
        Wait(1);
        Assert.Equal(4, Player.treeLeaves);
        Wait(1);
        Assert.Null(GameObject.Find("flyTrail5"));
        Assert.NotNull(GameObject.Find("flyTrail4"));
        // Healing lands on frame 89, raising HP from 50 straight to 100; control comes back on
        // frame 149.
        Wait(58);
        Assert.Equal(50, Player.playerHP);
        Wait(1);
        Assert.Equal(100, Player.playerHP);
        Wait(59);
        Assert.False(Player.canControl);
        Wait(1);
        Assert.True(Player.canControl);
    }

    [Fact]
    public void Hud_draws_leaves_hearts_and_seed_icons()
    {
        Player.playerHP = 50;
        Wait(1);
        var names = Drawn();
        // At 50 HP the HUD draws two full hearts and one half heart, plus one leaf texture for
        // each of the 5 leaves.
        Assert.Equal(5, names.Count(n => n.StartsWith("leaves")));
        Assert.Equal(2, names.Count(n => n == "heartFull"));
        Assert.Equal(1, names.Count(n => n == "heartHalf"));
        Assert.Contains("puzzlePlantOneSelectedActive", names);
        Assert.Contains("attackPlantOneSelectedActive", names);
        Player.playerHP = 40;
        Wait(10);
        // At 40 HP the low HP sound plays and the full hearts are drawn below full alpha.
        Assert.True(Logged("audio Temporary GameObject (Sound) play lowHPSound"));
        Assert.True(Engine.Draws.First(d => d.texture.name == "heartFull").color.a < 1);
        // With canThrow cleared, the seed icons draw without the Active suffix. The bumper then
        // moves the puzzle selection from one to two while the attack selection stays.
        Player.canThrow = false;
        Press("Left Bump", 1);
        Assert.Contains("puzzlePlantTwoSelected", Drawn());
        Assert.Contains("attackPlantOneSelected", Drawn());
    }

    [Fact]
    public void Held_throw_shows_the_marker_and_throws_the_seed_with_charge()
    {
        // After 25 frames of hold, the attack marker is shown with its normal material and has
        // already moved past z 2.
        Run("press L-Mouse");
        Wait(25);
        var aim = GameObject.Find("ProjectorParent").transform;
        Assert.NotNull(GameObject.Find("AimAttack"));
        Assert.Equal("battleMat", GameObject.Find("AimAttack").renderer.material.name);
        Assert.True(aim.localPosition.z > 2);
        Wait(30);
        // After 55 frames of hold, the marker rests at 5.05.
        Assert.Equal(5.05f, aim.localPosition.z, 3);
        Run("release L-Mouse");
        Wait(1);
        // Releasing leaves a static marker, removes the moving one and blocks further throws.
        Assert.NotNull(Get<GroundAim>("ProjectorParent").staticAimAttack);
        Assert.Null(GameObject.Find("AimAttack"));
        Assert.False(Player.canThrow);
        Wait(15);
        var seed = GameObject.Find("AttackSeedOne_prefab(Clone)");
        // The seed appears 15 frames after release, exactly at the launcher.
        Assert.Equal(GameObject.Find("SeedLauncher").transform.position, seed.transform.position);
        // The expected x velocity is the written product, 10 × 0.85 × 1.35 = 11.475, checked to
        // three decimals.
        Assert.Equal(10 * 0.85f * 1.35f, seed.rigidbody.velocity.x, 3);
        Wait(86);
        // Throwing is allowed again 102 frames after release.
        Assert.True(Player.canThrow);
    }
}
