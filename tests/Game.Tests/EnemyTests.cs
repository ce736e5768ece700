// Damage and respawn, enemy areas, bugs, the spawn trigger, the boss, hints, scenery.
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    /// <summary>
    /// Each test starts in play: the title menu is skipped, and InGame skips the intro and the
    /// tutorial and then steps 20 frames, so by the first line of a test the player has control.
    /// </summary>
    public EnemyTests() : base(skipMenu: true) { InGame(); }

    /// <summary>
    /// Counts the objects tagged Enemy at the moment of the call. Destroyed bugs drop out, and
    /// spawned ones count once they exist.
    /// </summary>
    static int Bugs() => GameObject.FindGameObjectsWithTag("Enemy").Length;

    [Fact]
    public void Water_wheel_kills_and_the_player_respawns_at_the_checkpoint()
    {
        // Run applies its commands in order, so the hero is placed beside the wheel before its
        // trigger fires.
        Run("move MainCharacter -100 21 130", "trigger enter MainCharacter WaterWheel");
        Wait(1);
        Assert.Equal(0, Player.playerHP);
        // The ragdoll is only expected one frame after HP reaches 0, so the second Wait(1) is
        // needed before checking the log.
        Wait(1);
        Assert.True(Logged("instantiate MainCharacter_Ragdoll_prefab(Clone) at (-99.2, 21.8, 130.0)"));
        Assert.True(GameManager.playerKilled);
        // While dead, the hero sits far below the level (y under -150) until the respawn.
        Assert.True(Hero.position.y < -150);
        // About 150 frames after death, HP is back to 100 and the hero is within 0.5 of the
        // checkpoint at (-190, 21.5, 124).
        Wait(150);
        Assert.Equal(100, Player.playerHP);
        Assert.True(Vector3.Distance(new Vector3(-190, 21.5f, 124), Hero.position) < 0.5f);
        Assert.False(GameManager.playerKilled);
        Assert.True(Player.canControl);
    }

    [Fact]
    public void Enemy_area_spawns_up_to_its_quota_and_stops_bugs_on_leaving()
    {
        Run("trigger enter MainCharacter EnemyManager0");
        // 1000 frames gives area 0 time to fill its quota. The second assert checks that every
        // active enemy the manager counts is a live Enemy-tagged object.
        Wait(1000);
        Assert.Equal(GameManager.enemiesAllowed[0], GameManager.activeEnemies[0]);
        Assert.Equal(GameManager.activeEnemies[0], Bugs());
        Run("trigger exit MainCharacter EnemyManager0");
        Wait(1);
        // Leaving the area keeps the bugs alive but switches their movement off.
        Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), b => Assert.False(b.GetComponent<AIFollow>().MovementOn));
        // Entering area 2 leaves no Enemy-tagged object, and area 0's manager is logged as
        // instantiated again at (-170, 21, 190).
        Run("trigger enter MainCharacter EnemyManager2");
        Wait(1);
        Assert.Equal(0, Bugs());
        Assert.True(Logged("instantiate EnemyManager0(Clone) at (-170.0, 21.0, 190.0)"));
        Assert.NotNull(GameObject.Find("EnemyManager0"));
        Assert.True(Logged("anim waterWheelSound play water_volume_anim"));
    }

    [Fact]
    public void Bug_walks_to_the_player_attacks_and_dies_as_a_ragdoll()
    {
        Run("move MainCharacter -190 21 130");
        // The bug starts 10 units from the hero on x. After 20 frames it must have walked more
        // than one unit toward the hero (x from -180 to under -181).
        var bug = Spawn("Bug_prefab", -180, 21, 130);
        Wait(20);
        Assert.True(bug.transform.position.x < -181);
        Assert.True(Logged("anim Bug_prefab(Clone) play walk"));
        Run("trigger enter EnemyCloseTrigger Bug_prefab(Clone)");
        // The x is recorded here so the later asserts can show the bug stops while attacking, and
        // so the death effects can be placed at that x.
        var x = bug.transform.position.x;
        Wait(52);
        Assert.Equal(x, bug.transform.position.x);
        Assert.True(Logged("anim Bug_prefab(Clone) play attack"));
        // One attack within the 52 frames costs 10 HP: 100 to 90.
        Assert.Equal(90, Player.playerHP);
        bug.GetComponent<Enemy>().RagDoll();
        Wait(151);
        // x is formatted with F1 and the invariant culture to match Vector3.ToString in the log,
        // e.g. -185.04 becomes "-185.0". The slime lands one unit lower than the particle.
        Assert.True(Logged("instantiate enemyDeathParticle_prefab(Clone) at (" + x.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + ", 21.0, 130.0)"));
        Assert.True(Logged("instantiate Enemy_death_slime_ground(Clone) at (" + x.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + ", 20.0, 130.0)"));
        Assert.Null(GameObject.Find("Bug_ragdoll_prefab(Clone)"));
    }

    [Fact]
    public void Spawn_trigger_spawns_at_its_target_once()
    {
        Run("trigger enter MainCharacter EnemySpawnTrigger");
        // No Wait before this check, so the spawn happens inside the trigger-enter call itself.
        Assert.True(Logged("instantiate Enemy_prefab(Clone) at (-60.0, 21.0, 160.0)"));
        // Leaving and re-entering the trigger must not spawn a second enemy; one Enemy-tagged
        // object remains.
        Run("trigger exit MainCharacter EnemySpawnTrigger", "trigger enter MainCharacter EnemySpawnTrigger");
        Assert.Equal(1, Bugs());
    }

    [Fact]
    public void Boss_sprays_takes_damage_phases_dies_and_ends_the_game()
    {
        // The boss is fetched before anything happens, so the same component is damaged later on.
        var boss = Get<EnemyBoss>("BugBoss_prefab");
        Run("move MainCharacter 5 21 20", "trigger enter MainCharacter EnemySprayTrigger");
        Wait(151);
        Assert.True(GameObject.Find("nozzleSpray").particleEmitter.emit);
        Assert.True(Logged("audio Temporary GameObject (Sound) play epicMusic"));
        // After 151 + 201 frames the spray attack appears at (5, 21, 40), the point where the boss
        // ragdoll is later logged.
        Wait(201);
        Assert.True(Logged("instantiate SprayAttack(Clone) at (5.0, 21.0, 40.0)"));
        Assert.True(GameObject.Find("mainBeam").particleEmitter.emit);
        Run("trigger enter MainCharacter SprayAttack(Clone)");
        // Standing in the spray for 11 frames costs 20 HP: 100 to 80.
        Wait(11);
        Assert.Equal(80, Player.playerHP);
        Wait(140);
        Assert.False(GameObject.Find("mainBeam").particleEmitter.emit);
        // Three hits of 10 switch the boss to the second damage material. One frame later it is
        // replaced by a ragdoll and bossDead is set.
        for (int i = 0; i < 3; i++) boss.TakeDamage(10);
        Assert.Equal("bossDamage2", boss.GetComponent<Renderer>().material.name);
        Wait(1);
        Assert.True(Logged("instantiate BugBoss_ragdoll_prefab(Clone) at (5.0, 21.0, 40.0)"));
        Assert.True(GameManager.bossDead);
        // The end-of-game object is logged by 501 frames later, and the main level is reloaded 225
        // frames after that, which clears bossDead.
        Wait(501);
        Assert.True(Logged("instantiate EndOfGame(Clone) at (0.0, 0.0, 0.0)"));
        Wait(225);
        Assert.True(Logged("load level main"));
        Assert.False(GameManager.bossDead);
    }

    [Fact]
    public void Hint_fades_in_holds_fades_out_and_goes()
    {
        Run("trigger enter MainCharacter Hints");
        Wait(25);
        // Alpha is compared to 2 decimals, 0.5 after 25 frames and 1 after 200. Single also fails
        // the test unless exactly one hintTexture draw is recorded.
        Assert.Equal(0.5f, Engine.Draws.Single(d => d.texture.name == "hintTexture").color.a, 2);
        Wait(175);
        Assert.Equal(1f, Engine.Draws.Single(d => d.texture.name == "hintTexture").color.a, 2);
        Wait(40);
        Assert.True(Engine.Draws.Single(d => d.texture.name == "hintTexture").color.a < 0.5f);
        // At 240 frames the hint is fading but the object remains; by 260 it is destroyed.
        Assert.NotNull(GameObject.Find("Hints"));
        Wait(20);
        Assert.Null(GameObject.Find("Hints"));
    }

    [Fact]
    public void Scenery_moves_spawns_and_sounds()
    {
        Run("trigger enter Foot_sound Ground");
        // Checked as a substring of the event rather than with Logged's exact match.
        Assert.Contains(Engine.Events, e => e.Contains("audio Foot_sound play walkSounds"));
        Wait(1);
        Assert.Equal(2, GameObject.Find("PositionToScaleY").transform.localScale.y);
        // TileSlate is both registered in the list and reparented under _DynamicObjectList.
        Assert.Contains(GameObject.Find("TileSlate"), Get<DynamicObjectList>("_DynamicObjectList").objectList.Cast<GameObject>());
        Assert.Equal(GameObject.Find("_DynamicObjectList").transform, GameObject.Find("TileSlate").transform.parent);
        Assert.True(GameObject.Find("PollenParticle").particleEmitter.particles.All(p => p.color.r == 1 && p.color.g == 0));
        Assert.NotNull(GameObject.Find("GodrayScript").renderer.material);
        Wait(750);
        // The physics beam is logged at (-20, 25, 100) within the first 751 frames, and destroyed
        // within the next 3000.
        Assert.True(Logged("instantiate BeamA_physics(Clone) at (-20.0, 25.0, 100.0)"));
        Wait(3000);
        Assert.True(Logged("destroy BeamA_physics(Clone)"));
        // Turning the boss's spray attack on lowers the second ambience to half volume within 50
        // frames, while the first stays at full volume.
        Get<EnemyBoss>("BugBoss_prefab").SprayAttack = true;
        Wait(50);
        Assert.Equal(0.5f, Get<AudioSource>("_AmbienceSound2").volume, 2);
        Assert.Equal(1, Get<AudioSource>("_AmbienceSound1").volume);
    }
}
