// The rules, branches and error paths the game rests on.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    public RuleTests() : base(skipMenu: true) { InGame(); }

    /// <summary>
    /// Counts every instantiate event logged for the name since the test began, including objects
    /// destroyed since. The totals asserted below are therefore cumulative.
    /// </summary>
    static int Spawned(string name) => Engine.Events.Count(e => e.Contains("instantiate " + name + " at"));

    [Fact]
    public void Skipped_menu_and_intro_hand_over_at_once()
    {
        // With the menu skipped, the menu and intro cameras are gone and player, HUD and camera
        // have control from the first frame.
        Assert.Null(GameObject.Find("MenuCamera"));
        Assert.Null(GameObject.Find("IntroCamera"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Player.canControl && Player.hudON && Get<CameraScript>("MainCamera").canControl);
    }

    [Fact]
    public void Boss_hits_in_melee_range_and_strays_leave_the_boss_area()
    {
        // The player is placed next to the boss inside its trigger. After 51 frames the boss has
        // attacked once, taking HP from 100 to 80.
        Run("move MainCharacter 5 21 37", "trigger enter MainCharacter BugBoss_prefab");
        Wait(51);
        Assert.True(Logged("anim BugBoss_prefab play attack"));
        Assert.Equal(80, Player.playerHP);
        // Leaving the trigger clears the boss's attack flag on the next frame.
        Run("trigger exit MainCharacter BugBoss_prefab");
        Wait(1);
        Assert.False(Get<AIAnimationBoss>("BugBoss_prefab").isAttackAnim);
        Spawn("Bug_prefab", 5, 21, 30);
        // A bug leaving the boss area's bounds trigger is destroyed on the next frame.
        Run("trigger exit Bug_prefab(Clone) BossAreaOutOfBounds");
        Wait(1);
        Assert.Null(GameObject.Find("Bug_prefab(Clone)"));
    }

    [Fact]
    public void Enemy_areas_spawn_by_their_percentage_bands()
    {
        // The three components of each vector are percentage bands for the three bug kinds. Area 0
        // is all first band and spawns Bug, area 1 is all second band and spawns BugSmall. Area 4
        // has every band at zero, and all of its spawns fall to BugBig.
        GameManager.enemyPercentage[0] = new Vector3(100, 0, 0);
        GameManager.enemyPercentage[1] = new Vector3(0, 100, 0);
        GameManager.enemyPercentage[4] = new Vector3(0, 0, 0);
        Run("trigger enter MainCharacter EnemyManager0", "trigger enter MainCharacter EnemyManager1", "trigger enter MainCharacter EnemyManager4");
        // 1500 frames give each area time to fill to its enemiesAllowed count, which is the exact
        // number of spawns expected.
        Wait(1500);
        Assert.Equal(GameManager.enemiesAllowed[0], Spawned("Bug_prefab(Clone)"));
        Assert.Equal(GameManager.enemiesAllowed[1], Spawned("BugSmall_prefab(Clone)"));
        Assert.Equal(GameManager.enemiesAllowed[4], Spawned("BugBig_prefab(Clone)"));
    }

    [Fact]
    public void Enemy_area_counts_the_dead_against_its_total()
    {
        // With all but one of area 0's total already counted dead, the area spawns exactly one bug
        // and then stops.
        GameManager.deadEnemies[0] = GameManager.totalEnemies[0] - 1;
        Run("trigger enter MainCharacter EnemyManager0");
        Wait(1000);
        Assert.Equal(1, GameManager.activeEnemies[0]);
        Assert.Equal(1, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void Blast_kills_a_big_bug_whose_hp_runs_out()
    {
        // At 50 HP the big bug dies from one blast, while in WorldTests the same blast leaves one
        // at 70.
        Spawn("BugBig_prefab", -149, 21, 125).GetComponent<Enemy>().enemyHP = 50;
        // Set by hand so the kill has an active count to move from: active goes 1 to 0 and dead
        // goes 0 to 1.
        GameManager.activeEnemies[0] = 1;
        Spawn("AttackSeedOne_prefab", -150, 21, 124);
        Run("collide AttackSeedOne_prefab(Clone) Stone");
        Wait(1);
        // Hitting Stone sprays stone debris; the ragdoll spawns at the dead bug's position.
        Assert.True(Logged("explode SprayDebrisStoneSlate_prefab(Clone)"));
        Assert.True(Logged("instantiate BugBig_ragdoll_prefab(Clone) at (-149.0, 21.0, 125.0)"));
        Assert.Equal(0, GameManager.activeEnemies[0]);
        Assert.Equal(1, GameManager.deadEnemies[0]);
    }

    [Fact]
    public void Boss_sends_minion_waves_at_20_and_10_hp_doubled_in_hardcore()
    {
        var boss = Get<EnemyBoss>("BugBoss_prefab");
        // The first 10 damage swaps the boss to its first damage material and starts the first
        // spray. Within 1000 frames the takeDamage animation has ended and 6 minions have spawned.
        boss.TakeDamage(10);
        Assert.Equal("bossDamage1", boss.GetComponent<Renderer>().material.name);
        Assert.True(GameObject.Find("damage1Spray").particleEmitter.emit);
        Wait(1000);
        Assert.False(boss.animation.IsPlaying("takeDamage"));
        Assert.Equal(6, Spawned("Bug_prefab(Clone)"));
        boss.TakeDamage(10);
        Assert.True(GameObject.Find("damage2Spray").particleEmitter.emit);
        Wait(1500);
        // The second 10 damage adds 10 more minions, for 16 in total.
        Assert.Equal(16, Spawned("Bug_prefab(Clone)"));
        boss.hardcore = true;
        // The clone is made after hardcore is set. Its first 10 damage adds 12 minions, taking the
        // total from 16 to 28, and the boss is still not dead.
        var hardcore = ((GameObject)Object.Instantiate(boss.gameObject)).GetComponent<EnemyBoss>();
        hardcore.TakeDamage(10);
        Wait(1500);
        Assert.Equal(28, Spawned("Bug_prefab(Clone)"));
        Assert.False(GameManager.bossDead);
    }

    [Fact]
    public void Fall_damage_needs_a_drop_over_20_units()
    {
        // A drop from 40 to the ground at 21 (19 units) costs nothing. A drop from 45 (24 units)
        // takes HP from 100 to 77.
        Run("move MainCharacter -190 40 124");
        Wait(150);
        Assert.Equal(100, Player.playerHP);
        Run("move MainCharacter -190 45 124");
        Wait(150);
        Assert.Equal(77, Player.playerHP);
    }

    [Fact]
    public void Throw_charge_scales_a_half_second_trigger_hold_and_is_raised_for_a_tap()
    {
        // Holding the trigger for 25 frames throws the puzzle seed at 6.75 on x, five times the
        // 1.35 of the tap thrown below.
        Stick("L-Trigger", 1, 25);
        Wait(17);
        Assert.Equal(6.75f, GameObject.Find("PuzzleSeedOne_prefab(Clone)").rigidbody.velocity.x, 2);
        // A press during the throw cooldown adds nothing to the next throw's charge.
        Press("L-Mouse", 40);
        Wait(50);
        Press("L-Mouse", 1);
        // A 1-frame tap still throws at 1.35 rather than zero.
        Wait(15);
        Assert.Equal(1.35f, GameObject.Find("AttackSeedOne_prefab(Clone)").rigidbody.velocity.x, 3);
    }

    [Fact]
    public void Hud_draws_whole_hearts_and_one_half_heart_for_any_rest()
    {
        // At the starting 100 HP there are 5 full hearts and no half heart. At 19 HP there are no
        // full hearts and a single half heart, consistent with 20 HP per whole heart and one half
        // heart for any remainder.
        Wait(1);
        Assert.Equal(5, Drawn().Count(n => n == "heartFull"));
        Assert.DoesNotContain("heartHalf", Drawn());
        Player.playerHP = 19;
        Wait(1);
        Assert.DoesNotContain("heartFull", Drawn());
        Assert.Single(Drawn(), "heartHalf");
    }

    [Fact]
    public void Pause_menu_wraps_to_quit_which_resets_and_reloads_main()
    {
        GameManager.checkPoint = 3;
        Press("Start");
        Wait(30);
        // From the first entry, one frame of up wraps round to quit. Down in the PlayerTests pause
        // test reached options instead.
        Stick("Vertical", 1, 1);
        Wait(1);
        Assert.Contains("quitTexture", Drawn());
        // Choosing quit loads main, resets the checkpoint from 3 to 0 and unpauses audio.
        Press("Jump");
        Assert.True(Logged("load level main"));
        Assert.Equal(0, GameManager.checkPoint);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void Aim_marker_turns_grey_over_a_surface_its_seed_cannot_use()
    {
        // At this spot the surface below the aim suits neither seed, so both markers turn grey.
        Run("move MainCharacter -160.5 21.5 200");
        Wait(20);
        Run("press L-Mouse");
        Wait(2);
        Assert.Equal("battleMatGrey", GameObject.Find("AimAttack").renderer.material.name);
        Run("release L-Mouse");
        // Waiting 110 frames lets the throw cooldown run out, which in PlayerTests ended 102
        // frames after release.
        Wait(110);
        Run("press R-Mouse");
        Wait(2);
        Assert.Equal("puzzle1MatGrey", GameObject.Find("AimBeanstalk").renderer.material.name);
        // Clearing puzzlePlantOne swaps the right button's marker from the beanstalk to the water
        // one, which is also grey here. Near the water at -120, 100 it takes its normal material.
        Player.puzzlePlantOne = false;
        Wait(1);
        Assert.Equal("puzzle2MatGrey", GameObject.Find("AimWater").renderer.material.name);
        Run("move MainCharacter -120 21.5 100");
        Wait(2);
        Assert.Equal("puzzle2Mat", GameObject.Find("AimWater").renderer.material.name);
        Run("release R-Mouse");
    }

    [Fact]
    public void Seed_on_a_wrong_surface_goes_after_five_seconds()
    {
        var aim = Get<GroundAim>("ProjectorParent");
        // Gives the aim a live static marker, so it can be checked that the failed seed removes
        // it.
        aim.staticAimAttack = Spawn("bloom_battle", 0, 20, 0);
        Spawn("AttackSeedOne_prefab", -160, 21, 200);
        Spawn("PuzzleSeedOne_prefab", -160, 21, 200);
        // Both seeds land on Marble, where neither grows a plant.
        Run("collide AttackSeedOne_prefab(Clone) Marble", "collide PuzzleSeedOne_prefab(Clone) Marble");
        // The seed is still there at 249 frames and gone by 251, about five seconds. Its removal
        // also destroys the static marker, which is why that object then tests false.
        Wait(249);
        Assert.NotNull(GameObject.Find("AttackSeedOne_prefab(Clone)"));
        Assert.True(aim.staticAimAttack);
        Wait(2);
        Assert.Null(GameObject.Find("AttackSeedOne_prefab(Clone)"));
        Assert.Null(GameObject.Find("PuzzleSeedOne_prefab(Clone)"));
        Assert.False(aim.staticAimAttack);
        Assert.Null(GameObject.Find("AttackPlantOne_prefab(Clone)"));
    }

    [Fact]
    public void Death_without_leaves_is_game_over_and_reloads_main()
    {
        // With no leaves left, reaching 0 HP is final: GameOver appears within 2 frames and main
        // reloads within about 100 more. The checkpoint is reset to 0 and the killed flag cleared.
        Player.treeLeaves = 0;
        GameManager.checkPoint = 2;
        Player.playerHP = 0;
        Wait(2);
        Assert.True(Logged("instantiate GameOver(Clone) at (0.0, 0.0, 0.0)"));
        Wait(100);
        Assert.True(Logged("load level main"));
        Assert.Equal(0, GameManager.checkPoint);
        Assert.False(GameManager.playerKilled);
    }

    [Fact]
    public void Out_of_bounds_warns_and_deals_100_every_5_seconds_inside()
    {
        // The warning appears at once. Damage comes only after 250 frames, and then it is a full
        // 100 at a time.
        Run("trigger enter MainCharacter OutOfBounds");
        Assert.NotNull(GameObject.Find("Leaving_Demo_Area(Clone)"));
        Wait(250);
        Assert.Equal(100, Player.playerHP);
        Wait(2);
        Assert.Equal(0, Player.playerHP);
        // Leaving the bounds removes the warning on the next frame.
        Run("trigger exit MainCharacter OutOfBounds");
        Wait(1);
        Assert.Null(GameObject.Find("Leaving_Demo_Area(Clone)"));
    }

    [Fact]
    public void Falling_pillar_crushes_bugs_and_the_player_for_four_seconds()
    {
        // The crush trigger only acts once the pillar animation flag is set.
        GameManager.brokenPillarAnimation = true;
        Spawn("Bug_prefab", -150, 21, 132);
        GameManager.activeEnemies[0] = 1;
        Wait(1);
        // A bug entering the crush area becomes a ragdoll and counts as dead for area 0.
        Run("trigger enter PillarCrush Bug_prefab(Clone)");
        Assert.Equal(1, Spawned("Bug_ragdoll_prefab(Clone)"));
        Assert.Equal(1, GameManager.deadEnemies[0]);
        Run("trigger enter MainCharacter PillarCrush");
        Wait(1);
        Assert.Equal(0, Player.playerHP);
        // After 201 frames the crush window has passed: HP restored to 100 survives leaving and
        // re-entering the area.
        Wait(200);
        Player.playerHP = 100;
        Run("trigger exit MainCharacter PillarCrush", "trigger enter MainCharacter PillarCrush");
        Wait(1);
        Assert.Equal(100, Player.playerHP);
    }

    [Fact]
    public void Held_jump_goes_higher_than_a_tap_and_a_press_before_landing_is_buffered()
    {
        Press("Jump", 1);
        float top = 0;
        // Each 60-frame window tracks the peak height. Sixty frames is enough to land again, since
        // PlayerTests saw jumpLand by then.
        for (int i = 0; i < 60; i++) { Wait(1); top = Mathf.Max(top, Hero.position.y); }
        Run("press Jump");
        float heldTop = 0;
        for (int i = 0; i < 60; i++) { Wait(1); heldTop = Mathf.Max(heldTop, Hero.position.y); }
        Run("release Jump");
        // Holding Jump for the whole window must peak more than half a unit above the tap.
        Assert.True(heldTop > top + 0.5f);
        // Placed 0.15 above the ground at 21 and still falling, the hero gets a Jump press before
        // landing. It is below 21.15 right after, yet above 21.5 ten frames later, so the press
        // was kept and used on landing.
        Run("move MainCharacter -190 21.15 124");
        Wait(1);
        Press("Jump", 1);
        Assert.True(Hero.position.y < 21.15f);
        Wait(10);
        Assert.True(Hero.position.y > 21.5f);
    }

    [Fact]
    public void Player_rides_a_moving_platform()
    {
        Run("move MainCharacter -160 22 160");
        Wait(20);
        // After 20 frames to settle on the stone, moving the stone 2 units in x carries the hero
        // with it to -158.
        Run("move Stone -158 20 160");
        Wait(2);
        Assert.Equal(-158, Hero.position.x, 1);
    }

    [Fact]
    public void Debug_checkpoint_jump_cycles_the_checkpoints()
    {
        Player.debugMode = true;
        // In debug mode the checkpoint jump wraps from 4 to 0, then goes to 1, which places the
        // hero at x -97.
        GameManager.checkPoint = 4;
        Press("D-pad up keyboard", 1);
        Assert.Equal(0, GameManager.checkPoint);
        Press("D-pad up keyboard", 1);
        Assert.Equal(1, GameManager.checkPoint);
        Assert.Equal(-97, Hero.position.x, 1);
    }

    [Fact]
    public void Camera_turns_with_look_input_inverts_on_option_and_levels_when_cleared()
    {
        var cam = GameObject.Find("MainCamera").transform;
        float y = cam.position.y;
        // Vertical look moves the camera in y and sets tiltUpDown.
        Stick("Mouse Y", 1, 10);
        float up = cam.position.y;
        Assert.NotEqual(y, up);
        Assert.True(Get<CameraScript>("MainCamera").tiltUpDown);
        Get<StartMenu>("StartMenu").YaxisInvert = true;
        Stick("Mouse Y", 1, 20);
        // With inversion on, the same input moves the camera the opposite way. The product of the
        // two y changes is therefore negative.
        Assert.True((cam.position.y - up) * (up - y) < 0);
        // Clearing tiltUpDown brings the camera back to its starting height within one frame.
        Get<CameraScript>("MainCamera").tiltUpDown = false;
        Wait(1);
        Assert.Equal(y, cam.position.y, 2);
        float x = cam.position.x;
        Stick("Mouse X", 1, 10);
        Assert.NotEqual(x, cam.position.x);
        // Mode 1 with an upward offset raises the camera more than 5 units. Mode 2 with a zero
        // offset returns it to the starting height.
        Get<CameraScript>("MainCamera").RubberCam(1, new Vector3(0, 30, 0));
        Wait(1);
        Assert.True(cam.position.y > y + 5);
        Get<CameraScript>("MainCamera").RubberCam(2, Vector3.zero);
        Wait(1);
        Assert.Equal(y, cam.position.y, 2);
    }

    [Fact]
    public void Dodge_needs_movement_and_a_leaf_needs_missing_hp()
    {
        // Standing still, B does not start a dodge.
        Press("B Button", 1);
        Assert.False(Player.dodge);
        // At full HP, X eats nothing and all 5 leaves remain.
        Press("X Button", 1);
        Assert.False(Player.EatingLeaf());
        Assert.Equal(5, Player.treeLeaves);
    }
}
