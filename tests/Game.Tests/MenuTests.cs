// Start-up, title menu, intro, tutorial and pause menu.
using UnityEngine;
using Xunit;

/// <summary>
/// No skipMenu here, so each test starts from the loading level and passes through the title menu.
/// </summary>
public class MenuTests : Play
{
    [Fact]
    public void Loading_draws_its_splash_and_loads_main()
    {
        // The splash must be drawn at full alpha during the single frame stepped by the
        // constructor, by which time main is already loaded.
        Assert.Contains(Engine.Draws, d => d.texture.name == "splashTexture" && d.color.a == 1);
        Assert.True(Logged("load level main"));
        Assert.NotNull(GameObject.Find("MainCharacter"));
    }

    [Fact]
    public void Title_menu_starts_the_intro()
    {
        // The title menu runs with time frozen.
        Assert.Equal(0, Time.timeScale);
        var mover = GameObject.Find("MenuMover1").transform;
        // The mover's height is recorded so the test can show it has risen once the loading plane
        // is gone (present at 240 frames, absent at 260).
        float y = mover.position.y;
        Wait(240);
        Assert.NotNull(GameObject.Find("LoadingPlane"));
        Wait(20);
        Assert.Null(GameObject.Find("LoadingPlane"));
        Assert.True(mover.position.y > y);
        Wait(50);
        // At 310 frames the start item is shown. The other tests wait 310 for the same reason.
        Assert.Contains("startTexture", Drawn());
        Assert.True(Get<StartMenu>("StartMenu").mainMenuActive);
        Assert.True(Get<WaterBehaviour>("Daylight Simple Water").isActive);
        // Press holds Jump for 2 frames, releases it and steps one more frame, after which the
        // loading texture is drawn.
        Press("Jump");
        Assert.Contains("loadingTexture", Drawn());
        // 150 frames later time runs again, the intro camera takes over, both ambiences start, and
        // the menu camera and background animation are destroyed.
        Wait(150);
        Assert.True(Get<IntroCamera>("IntroCamera").enabled);
        Assert.True(Get<Camera>("IntroCamera").enabled && Get<AudioListener>("IntroCamera").enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Logged("audio _AmbienceSound1 play clip") && Logged("audio _AmbienceSound2 play clip"));
        Assert.Null(GameObject.Find("MenuCamera"));
        Assert.Null(GameObject.Find("bgAnim_prefab"));
    }

    [Fact]
    public void Menu_wraps_shows_credits_and_quits()
    {
        Wait(310);
        // Holding up from the start item lands on quit, the wrap the test name refers to. The
        // 104-frame hold down then ends on credits.
        Stick("Vertical", 1, 52);
        Assert.Contains("quitTexture", Drawn());
        Stick("Vertical", -1, 104);
        Wait(1);
        Assert.Contains("creditsTexture", Drawn());
        // Jump toggles between the two credits pages, and B Button goes back to the first.
        Press("Jump");
        Assert.Contains("credits1Texture", Drawn());
        Press("Jump");
        Assert.Contains("creditsTexture", Drawn());
        Press("Jump");
        Assert.Contains("credits1Texture", Drawn());
        Press("B Button");
        Assert.Contains("creditsTexture", Drawn());
        // A 52-frame hold down from credits reaches quit, and Jump there sets Engine.quit.
        Stick("Vertical", -1, 52);
        Press("Jump");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Intro_hands_over_to_the_player_after_the_temple_text()
    {
        Wait(310);
        Press("Jump");
        Wait(155);
        Assert.True(Get<IntroCamera>("IntroCamera").playingIntro);
        Assert.True(Logged("anim IntroCamera play IntroCam_anim"));
        Wait(1705);
        Assert.True(Logged("audio IntroCamera play screamSound"));
        // Frame reads the frame number from each event, so the scream must come exactly 1700
        // frames after the intro animation starts.
        Assert.Equal(Frame("anim IntroCamera play IntroCam_anim") + 1700, Frame("audio IntroCamera play screamSound"));
        Wait(550);
        Assert.True(Get<Camera>("MainCamera").enabled && Get<AudioListener>("MainCamera").enabled);
        Assert.NotNull(GameObject.Find("Temple4Text(Clone)"));
        // While the temple text is shown the camera is still locked. About 200 frames later the
        // text and the intro camera are gone, and control and the HUD are on.
        Assert.False(Get<CameraScript>("MainCamera").canControl);
        Wait(200);
        Assert.Null(GameObject.Find("Temple4Text(Clone)"));
        Assert.Null(GameObject.Find("IntroCamera"));
        Assert.True(Get<CameraScript>("MainCamera").canControl);
        Assert.True(Player.hudON);
        // The seed hitting the ground spawns the plant at (35, 30, 65). It is logged as animating
        // within 101 frames, and destroyed exactly once within 50 more.
        Run("collide IntroAttackSeedOne Ground");
        Assert.True(Logged("instantiate IntroAttackPlantOne_prefab(Clone) at (35.0, 30.0, 65.0)"));
        Wait(101);
        Assert.True(Logged("anim IntroAttackPlantOne_prefab(Clone) play AttackPlantOne"));
        Wait(50);
        Assert.Equal(1, Count("destroy IntroAttackPlantOne_prefab(Clone)"));
    }

    [Fact]
    public void Tutorial_holds_control_until_six_prompts_are_done()
    {
        Wait(310);
        Press("Jump");
        Wait(155);
        // The intro is skipped only once it is running, which brings up the tutorial's first
        // prompt.
        Get<IntroCamera>("IntroCamera").skipIntro = true;
        Wait(2);
        string[] inputs = { "axis R-Trigger -1", "axis L-Trigger 1", "press \"Left Bump\"", "press \"X Button\"", "press \"B Button\"", "press Start" };
        for (int i = 0; i < 6; i++)
        {
            Assert.Contains("tutorial" + (i + 1), Drawn());
            Assert.False(Player.canControl);
            // Each prompt's input is given for 2 frames, then every input is released. The prompt
            // must be gone, and 150 frames pass before the next one is checked.
            Run(inputs[i]);
            Wait(2);
            Run("axis R-Trigger 0", "axis L-Trigger 0", "release \"Left Bump\"", "release \"X Button\"", "release \"B Button\"", "release Start");
            Assert.DoesNotContain("tutorial" + (i + 1), Drawn());
            Wait(150);
            Player.canThrow = true;
        }
        // The Start prompt opens the pause menu, which freezes the tutorial's wait until it closes.
        Assert.Equal(0, Time.timeScale);
        // Closing the pause menu lets the tutorial finish; control returns within 160 frames.
        Press("B Button");
        Wait(160);
        Assert.True(Player.canControl);
    }
}
