// The attack seed's blast, the beanstalk, the lily pad and water.
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    public WorldTests() : base(skipMenu: true) { InGame(); }


    [Fact]
    public void Attack_seed_blast_hurts_bugs_pushes_props_and_drops_the_pillar()
    {
        // The big bug stands one unit from the blast and the small bug stands two units away.
        var big = Spawn("BugBig_prefab", -149, 21, 125).GetComponent<Enemy>();
        Spawn("BugSmall_prefab", -151, 21, 125);
        // Set by hand so the small bug's death can move active from 2 to 1 and dead from 0 to 1.
        GameManager.activeEnemies[0] = 2;
        Spawn("AttackSeedOne_prefab", -150, 21, 124);
        // Hitting Ground sprays tile debris, while Stone in RuleTests gives stone debris.
        Run("collide AttackSeedOne_prefab(Clone) Ground");
        Assert.True(Logged("explode SprayDebrisTileSlate_prefab(Clone)"));
        Wait(1);
        // The big bug takes damage to 70 and plays takeDamage; the small one is replaced by a
        // ragdoll at its position.
        Assert.Equal(70, big.enemyHP);
        Assert.True(Logged("anim BugBig_prefab(Clone) play takeDamage"));
        Assert.True(Logged("instantiate BugSmall_ragdoll_prefab(Clone) at (-151.0, 21.0, 125.0)"));
        Assert.Equal(1, GameManager.activeEnemies[0]);
        Assert.Equal(1, GameManager.deadEnemies[0]);
        // The same blast moves the main door to x -144 and frees the pillar's physics body with a
        // velocity. It also starts the first crane trigger but not the second.
        Assert.Equal(-144, GameObject.Find("MainDoor").transform.position.x, 3);
        Assert.True(Logged("instantiate PillarSmoke(Clone) at (-171.0, 15.0, 125.0)"));
        Assert.False(GameObject.Find("Physics").rigidbody.isKinematic);
        Assert.NotEqual(Vector3.zero, GameObject.Find("Physics").rigidbody.velocity);
        Assert.True(Get<CraneTrigger>("Crane1Trigger").isActive);
        Assert.False(Get<CraneTrigger>("Crane2Trigger").isActive);
        Wait(1);
        Assert.True(Logged("anim PillarFall play idle") && Logged("anim Crane1Trigger play default"));
        // Thirty frames on, the pillar sound plays. About 100 frames after that, the attack plant
        // animates and a second smoke appears further along. It is destroyed 50 frames later, by
        // which time the bug's takeDamage has ended.
        Wait(30);
        Assert.True(Logged("audio PillarFall play pillarSound"));
        Wait(100);
        Assert.True(Logged("anim AttackPlantOne_prefab(Clone) play AttackPlantOne"));
        Assert.True(Logged("instantiate PillarSmoke(Clone) at (-79.0, 26.0, 128.0)"));
        Wait(50);
        Assert.True(Logged("destroy AttackPlantOne_prefab(Clone)"));
        Assert.False(big.animation.IsPlaying("takeDamage"));
    }

    [Fact]
    public void Beanstalk_grows_below_the_seed_blooms_and_goes()
    {
        Spawn("PuzzleSeedOne_prefab", -170, 21, 124);
        Run("collide PuzzleSeedOne_prefab(Clone) Wood");
        // The beanstalk spawns half a unit below where the seed struck Wood.
        Assert.True(Logged("instantiate PuzzlePlantOne_prefab(Clone) at (-170.0, 20.5, 124.0)"));
        Wait(80);
        Assert.True(Logged("anim PuzzlePlantOneFlower1 play startBloom") && Logged("anim PuzzlePlantOneFlower3 play startBloom"));
        // The plant plays its end animation by frame 501 and is gone by 551.
        Wait(421);
        Assert.True(Logged("anim PuzzlePlantOne_prefab(Clone) play PuzzlePlantOne"));
        Assert.NotNull(GameObject.Find("PuzzlePlantOne_prefab(Clone)"));
        Wait(50);
        Assert.Null(GameObject.Find("PuzzlePlantOne_prefab(Clone)"));
    }

    [Fact]
    public void Lily_pad_floats_on_water_and_a_log_on_moving_water()
    {
        Spawn("PuzzleSeedTwo_prefab", -121, 22, 101);
        Run("trigger enter PuzzleSeedTwo_prefab(Clone) \"Daylight Simple Water\"");
        // The lily pad spawns at y 20.5, although the seed entered the water at 22.
        Assert.True(Logged("instantiate PuzzlePlantTwo_prefab(Clone) at (-121.0, 20.5, 101.0)"));
        var pad = GameObject.Find("PuzzlePlantTwo_prefab(Clone)");
        Wait(1);
        // The pad's collider is a trigger on its first frame and becomes solid within 31 frames.
        Assert.True(pad.collider.isTrigger);
        Wait(30);
        Assert.False(pad.collider.isTrigger);
        Wait(80);
        Assert.True(Logged("anim WaterLillyFlower1 play startBloom"));
        // The pad blooms by frame 111, plays end by 386 and is gone by 436.
        Wait(275);
        Assert.True(Logged("anim PuzzlePlantTwo_prefab(Clone) play end"));
        Wait(50);
        Assert.Null(GameObject.Find("PuzzlePlantTwo_prefab(Clone)"));
        Spawn("PuzzleSeedTwo_prefab", -121, 22, 71);
        // On moving water the seed grows the physics variant of the pad, which carries a
        // rigidbody.
        Run("trigger enter PuzzleSeedTwo_prefab(Clone) Moving_Water_plane");
        Assert.NotNull(GameObject.Find("PuzzlePlantTwoPhysics_prefab(Clone)").rigidbody);
    }

    [Fact]
    public void Water_slows_drowns_and_ripples()
    {
        var water = Get<WaterBehaviour>("Daylight Simple Water");
        water.isActive = true;
        Run("trigger enter MainCharacter \"Daylight Simple Water\"");
        Assert.True(Logged("DROWNING"));
        // Entering the water logs DROWNING and places a ripple at the player's x and z at height
        // 20.6. A splash is parented to the player.
        Assert.True(Logged("instantiate WaterRipple_prefab(Clone) at (-190.0, 20.6, 124.0)"));
        var splash = GameObject.Find("waterSplashDrowning_prefab(Clone)");
        Assert.Equal(GameObject.Find("MainCharacter").transform, splash.transform.parent);
        Wait(1);
        Assert.True(Player.drowning);
        // While drowning, run speed falls to 3 and the drown animation plays. After 52 frames HP
        // is 90.
        Assert.Equal(3, Player.movement.runSpeed);
        Assert.True(Logged("anim MainCharacter play drown"));
        Wait(51);
        Assert.Equal(90, Player.playerHP);
        Wait(100);
        // The first ripple is gone within 152 frames. Leaving the water makes a new one and
        // restores run speed to 10; the splash goes on the next frame.
        Assert.Null(GameObject.Find("WaterRipple_prefab(Clone)"));
        Run("trigger exit MainCharacter \"Daylight Simple Water\"");
        Assert.Equal(10, Player.movement.runSpeed);
        Assert.False(Player.drowning);
        Assert.NotNull(GameObject.Find("WaterRipple_prefab(Clone)"));
        Wait(1);
        Assert.Null(GameObject.Find("waterSplashDrowning_prefab(Clone)"));
        Run("trigger enter MainCharacter \"Daylight Simple Water\"");
        // With puzzlePlantOne cleared, the right button throws seed two. The player leaves the
        // water 4 frames after a 25-frame hold.
        Player.puzzlePlantOne = false;
        Press("R-Mouse", 25);
        Wait(4);
        Run("trigger exit MainCharacter \"Daylight Simple Water\"");
        Wait(20);
        // The water seed rises at 10 on y. A 25-frame attack throw made 100 frames later rises at
        // 3.3.
        Assert.Equal(10, GameObject.Find("PuzzleSeedTwo_prefab(Clone)").rigidbody.velocity.y, 2);
        Wait(100);
        Press("L-Mouse", 25);
        Wait(16);
        Assert.Equal(3.3f, GameObject.Find("AttackSeedOne_prefab(Clone)").rigidbody.velocity.y, 2);
    }
}
