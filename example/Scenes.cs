// The game's levels and prefabs, built in code the way the engine would load them from its scene
// and prefab files: objects, tags, positions, components and inspector values. Art is missing, so
// every art field gets a blank placeholder.
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Nothing is built when Register runs: each level and prefab is a delegate handed to Engine, which
/// calls it to create the objects.
/// </summary>
public static class Scenes
{
    /// <summary>MenuCameraScript.skipMenu as the scene sets it; it is read on load.</summary>
    public static bool skipMenu;

    /// <summary>
    /// Enemy.RagDoll derives its ragdoll from the object's name, so Bug_prefab(Clone) loads
    /// _Prefabs/Bug_ragdoll_prefab. Every entry here therefore needs a matching name in the ragdoll
    /// list below.
    /// </summary>
    static readonly string[] bugs = { "Bug_prefab", "BugSmall_prefab", "BugBig_prefab", "Enemy_prefab" };

    public static void Register()
    {
        Engine.RegisterLevel("loading", () => Make("Loading", "Untagged", Vector3.zero, null, typeof(Loading)));
        Engine.RegisterLevel("main", MainLevel);
        // Each foreach iteration has its own bug variable, so each builder captures and builds its
        // own prefab name.
        foreach (var bug in bugs)
            Prefab(bug, () =>
            {
                var g = Make(bug, "Enemy", Vector3.zero, null, typeof(CharacterController), typeof(Enemy), typeof(AIFollow), typeof(AIAnimationBug), typeof(Animation), typeof(AudioSource), typeof(Foot_sound_enemies));
                // Only the big bug differs, with 120 hit points instead of Enemy's default 50.
                if (bug == "BugBig_prefab") g.GetComponent<Enemy>().enemyHP = 120;
                return g;
            });
        // Ragdolls are solid one-unit boxes tagged Ragdoll. BugBoss_ragdoll_prefab has no bug
        // prefab in the list above; it is registered alongside the others.
        foreach (var ragdoll in new[] { "Bug_ragdoll_prefab", "BugSmall_ragdoll_prefab", "BugBig_ragdoll_prefab", "Enemy_ragdoll_prefab", "BugBoss_ragdoll_prefab" })
            Prefab(ragdoll, () => Box(Make(ragdoll, "Ragdoll", Vector3.zero, null, typeof(Rigidbody), typeof(Ragdoll), typeof(AudioSource)), Vector3.one, false));
        Prefab("MainCharacter_Ragdoll_prefab", () => Make("MainCharacter_Ragdoll_prefab", "Untagged", Vector3.zero, null, typeof(Ragdoll_mainCharacter)));
        // Each seed is a solid sphere of radius 0.2 with a Rigidbody and its own script.
        Seed("AttackSeedOne_prefab", typeof(AttackSeedOne));
        Seed("PuzzleSeedOne_prefab", typeof(PuzzleSeedOne));
        Seed("PuzzleSeedTwo_prefab", typeof(PuzzleSeedTwo));
        Prefab("AttackPlantOne_prefab", () => Make("AttackPlantOne_prefab", "Untagged", Vector3.zero, null, typeof(AttackPlantOne), typeof(Animation), typeof(AudioSource)));
        // Same as the plain attack plant, plus a Detonator.
        Prefab("IntroAttackPlantOne_prefab", () => Make("IntroAttackPlantOne_prefab", "Untagged", Vector3.zero, null, typeof(AttackPlantOne), typeof(Animation), typeof(AudioSource), typeof(Detonator)));
        foreach (var debris in new[] { "SprayDebrisTileSlate_prefab", "SprayDebrisStoneSlate_prefab", "SprayDebrisWoodSlate_prefab" })
            Prefab(debris, () => Make(debris, "Untagged", Vector3.zero, null, typeof(Detonator)));
        Prefab("PuzzlePlantOne_prefab", () =>
        {
            var g = Make("PuzzlePlantOne_prefab", "Untagged", Vector3.zero, null, typeof(PuzzlePlantOne), typeof(Animation), typeof(AudioSource));
            // The three flower scripts go on children one unit above the plant, each named after
            // its script type.
            foreach (var flower in new[] { typeof(PuzzlePlantOneFlower1), typeof(PuzzlePlantOneFlower2), typeof(PuzzlePlantOneFlower3) })
                Make(flower.Name, "Untagged", Vector3.up, g, flower, typeof(Animation));
            return g;
        });
        foreach (var lily in new[] { "PuzzlePlantTwo_prefab", "PuzzlePlantTwoPhysics_prefab" })
            Prefab(lily, () =>
            {
                // A solid 3 by 0.2 by 3 box, so a CharacterController moving down can land on the
                // pad's top. The Physics variant also gets a Rigidbody.
                var g = Box(Make(lily, "Untagged", Vector3.zero, null, typeof(PuzzlePlantTwo), typeof(Animation)), new Vector3(3, 0.2f, 3), false);
                if (lily.Contains("Physics")) g.AddComponent<Rigidbody>();
                foreach (var flower in new[] { typeof(WaterLillyFlower1), typeof(WaterLillyFlower2), typeof(WaterLillyFlower3) })
                    Make(flower.Name, "Untagged", Vector3.up * 0.2f, g, flower, typeof(Animation));
                return g;
            });
        // A trigger sphere of radius 2, so it reports overlaps instead of blocking movement.
        Prefab("SprayAttack", () => Sphere(Make("SprayAttack", "Untagged", Vector3.zero, null, typeof(SprayAttack)), 2, true));
        Prefab("WaterRipple_prefab", () => Make("WaterRipple_prefab", "Untagged", Vector3.zero, null, typeof(WaterRipple)));
        Prefab("enemyDeathParticle_prefab", () => Make("enemyDeathParticle_prefab", "Untagged", Vector3.zero, null, typeof(EnemyDeathParticle), typeof(AudioSource)));
        foreach (var beam in new[] { "BeamA_physics", "BeamB_physics", "BeamC_physics" })
            Prefab(beam, () => Make(beam, "Untagged", Vector3.zero, null, typeof(Beam_physics)));
        for (int i = 0; i < 3; i++)
        {
            // The copy is needed because all iterations share the one loop variable i. Capturing i
            // directly would let every builder see its final value, 3, instead of 0, 1 and 2.
            int level = i;
            // Registers EnemyManager0 to EnemyManager2 as prefabs, while MainLevel builds areas 0
            // to 4 directly.
            Prefab("EnemyManager" + level, () => EnemyManagerArea(level));
        }
    }

    static void MainLevel()
    {
        // The box is centred at y 19 and is 2 high, so its top is at y 20. The player starts at y
        // 21.5 and its controller is 2 high, so its bottom is at 20.5, half a unit above the
        // ground.
        Box(Make("Ground", "Ground", new Vector3(0, 19, 0), null), new Vector3(2000, 2, 2000), false);
        float z = 150;
        // The += runs before each use, so the five surfaces sit at z 160, 170, 180, 190 and 200.
        // Each is tagged with its own name, and each top is at y 20.5.
        foreach (var surface in new[] { "Stone", "Wood", "Bale", "Bale2", "Marble" })
            Box(Make(surface, surface, new Vector3(-160, 20, z += 10), null), new Vector3(4, 1, 4), false);

        var player = Make("MainCharacter", "Player", new Vector3(-190, 21.5f, 124), null, typeof(CharacterController), typeof(PlatformerController), typeof(PlatformerPlayerAnimation), typeof(ThrowSeed), typeof(Animation), typeof(AudioSource));
        // A turn of 90 degrees about y faces the player along +x. CameraScript.Start takes this
        // angle as its starting yaw.
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Make("SeedLauncher", "Untagged", new Vector3(0, 1.5f, 0.5f), player);
        // The aim markers are children of ProjectorParent, which carries GroundAim, two units up
        // and just ahead of the player.
        var aim = Make("ProjectorParent", "Untagged", new Vector3(0, 2, 0.55f), player, typeof(GroundAim));
        foreach (var marker in new[] { "AimAttack", "AimBeanstalk", "AimWater" })
            Make(marker, "Untagged", Vector3.zero, aim, typeof(Renderer));
        // A small trigger on the player; a bug overlapping it counts as close.
        Sphere(Make("EnemyCloseTrigger", "Untagged", Vector3.zero, player, typeof(EnemyCloseTrigger)), 0.4f, true);
        Sphere(Make("Foot_sound", "Untagged", new Vector3(0, -1, 0), player, typeof(Foot_sound)), 0.2f, true);

        var mainCamera = Make("MainCamera", "MainCamera", new Vector3(-198, 25, 124), null, typeof(Camera), typeof(AudioListener), typeof(CameraScript));
        // Of the three cameras built here, only MenuCamera's Camera starts enabled. The
        // AudioListeners on all three start disabled.
        mainCamera.GetComponent<Camera>().enabled = false;
        mainCamera.GetComponent<AudioListener>().enabled = false;
        var menuCamera = Make("MenuCamera", "Untagged", Vector3.zero, null, typeof(MenuCameraScript), typeof(Camera), typeof(AudioListener));
        // Copies the flag Program.Main set from the skipMenu argument.
        menuCamera.GetComponent<MenuCameraScript>().skipMenu = skipMenu;
        menuCamera.GetComponent<AudioListener>().enabled = false;
        var introCamera = Make("IntroCamera", "Untagged", new Vector3(30, 40, 40), null, typeof(IntroCamera), typeof(Camera), typeof(AudioListener), typeof(Animation), typeof(AudioSource));
        // The intro camera's script starts disabled along with its camera and listener.
        introCamera.GetComponent<IntroCamera>().enabled = false;
        introCamera.GetComponent<Camera>().enabled = false;
        introCamera.GetComponent<AudioListener>().enabled = false;
        Make("IntroCharacter", "Untagged", new Vector3(35, 21, 60), null, typeof(IntroCharacter), typeof(Animation));
        Sphere(Make("IntroAttackSeedOne", "Untagged", new Vector3(35, 30, 65), null, typeof(IntroAttackSeedOne), typeof(Rigidbody)), 0.2f, false);

        Make("StartMenu", "Untagged", Vector3.zero, null, typeof(StartMenu));
        Make("Tutorial", "Untagged", Vector3.zero, null, typeof(Tutorial));
        Make("LoadingPlane", "Untagged", Vector3.zero, null);
        var bgAnim = Make("bgAnim_prefab", "Untagged", new Vector3(0, 500, 0), null);
        foreach (var mover in new[] { typeof(MenuMover1), typeof(MenuMover2), typeof(MenuMover3) })
            Make(mover.Name, "Untagged", Vector3.zero, bgAnim, mover);

        // The boss is tagged EnemyBoss and gets a trigger sphere of radius 4. Sphere adds the
        // collider here because the boss has none yet.
        var boss = Sphere(Make("BugBoss_prefab", "EnemyBoss", new Vector3(5, 21, 40), null, typeof(EnemyBoss), typeof(AIAnimationBoss), typeof(Animation), typeof(Renderer)), 4, true);
        var bossScript = boss.GetComponent<EnemyBoss>();
        // The boss's transform fields are wired by hand, since Art fills only Texture, AudioClip
        // and Material fields. All four emitters are children of the boss.
        bossScript.nozzleSpray = Make("nozzleSpray", "Untagged", new Vector3(0, 2, 1), boss, typeof(ParticleEmitter)).transform;
        bossScript.mainBeam = Make("mainBeam", "Untagged", new Vector3(0, 2, 1), boss, typeof(ParticleEmitter)).transform;
        bossScript.damage1Spray = Make("damage1Spray", "Untagged", new Vector3(0, 3, 0), boss, typeof(ParticleEmitter)).transform;
        bossScript.damage2Spray = Make("damage2Spray", "Untagged", new Vector3(0, 3, 0), boss, typeof(ParticleEmitter)).transform;
        // A wide trigger of radius 20, parented to the boss.
        Sphere(Make("EnemySprayTrigger", "Untagged", Vector3.zero, boss, typeof(EnemySprayTrigger)), 20, true);
        var bossEnemies = Make("_BossEnemies", "Untagged", new Vector3(5, 21, 30), null, typeof(BossEnemies));
        // Two spawn points sit three units either side of _BossEnemies on x.
        bossEnemies.GetComponent<BossEnemies>().spawnPoints = new[] { Make("BossSpawnPoint1", "Untagged", new Vector3(3, 0, 0), bossEnemies), Make("BossSpawnPoint2", "Untagged", new Vector3(-3, 0, 0), bossEnemies) };
        Box(Make("BossAreaOutOfBounds", "Untagged", new Vector3(5, 21, 40), null, typeof(BossAreaOutOfBounds)), new Vector3(60, 20, 60), true);

        Make("_AmbienceSound1", "Untagged", Vector3.zero, null, typeof(AmbientSound), typeof(AudioSource));
        Make("_AmbienceSound2", "Untagged", Vector3.zero, null, typeof(AmbientSound), typeof(AudioSource));
        // The still and moving water are the same trigger box with the same script. Only their
        // tags, Water and WaterMoving, and their z positions differ.
        Box(Make("Daylight Simple Water", "Water", new Vector3(-120, 20.5f, 100), null, typeof(WaterBehaviour)), new Vector3(20, 0.2f, 20), true);
        Box(Make("Moving_Water_plane", "WaterMoving", new Vector3(-120, 20.5f, 70), null, typeof(WaterBehaviour)), new Vector3(20, 0.2f, 20), true);
        Make("SlimeReference", "Untagged", new Vector3(0, 20, 0), null);
        Make("waterWheelSound", "Untagged", new Vector3(-110, 22, 90), null, typeof(WaterWheelAnimation), typeof(Animation));
        Box(Make("WaterWheel", "Untagged", new Vector3(-110, 21, 90), null, typeof(WaterWheel)), new Vector3(4, 4, 4), true);
        // Five areas, with x running -170 + level * 40: -170, -130, -90, -50 and -10, all at z
        // 190.
        for (int level = 0; level < 5; level++) EnemyManagerArea(level);

        Make("PillarFall", "Untagged", new Vector3(-150, 25, 130), null, typeof(BrokenPillar), typeof(Animation), typeof(AudioSource));
        Box(Make("BrokenPillar", "BrokenPillar", new Vector3(-150, 21, 127), null), new Vector3(1, 2, 1), false);
        Box(Make("PillarCrush", "Untagged", new Vector3(-150, 21, 132), null, typeof(PillarCrush)), new Vector3(4, 4, 4), true);
        // Kinematic, so Rigidbody.AddExplosionForce returns at once and leaves its velocity
        // untouched.
        Box(Make("MainDoor", "MainDoor", new Vector3(-147, 21, 124), null, typeof(Rigidbody)), new Vector3(1, 2, 1), false).rigidbody.isKinematic = true;
        Box(Make("Physics", "Physics", new Vector3(-153, 21, 124), null, typeof(Rigidbody)), new Vector3(1, 1, 1), false).rigidbody.isKinematic = true;
        Box(Make("Crane1Trigger", "Untagged", new Vector3(-150, 21, 121), null, typeof(CraneTrigger), typeof(Animation)), new Vector3(2, 2, 2), true);
        Box(Make("Crane2Trigger", "Untagged", new Vector3(60, 21, 60), null, typeof(CraneTrigger), typeof(Animation)), new Vector3(2, 2, 2), true);

        Make("_DynamicObjectList", "Untagged", Vector3.zero, null, typeof(DynamicObjectList));
        Make("TileSlate", "Untagged", new Vector3(-40, 20, 160), null, typeof(TileSlate));
        Make("TriggerTarget", "Spawner", new Vector3(-60, 21, 160), null, typeof(TriggerTarget));
        // triggerThis names the TriggerTarget object made just above, which is tagged Spawner.
        Box(Make("EnemySpawnTrigger", "Untagged", new Vector3(-60, 21, 150), null, typeof(EnemySpawnTrigger)), new Vector3(6, 6, 6), true).GetComponent<EnemySpawnTrigger>().triggerThis = "TriggerTarget";
        Box(Make("OutOfBounds", "Untagged", new Vector3(-230, 21, 124), null, typeof(OutOfBounds)), new Vector3(10, 10, 10), true);
        Box(Make("Hints", "Untagged", new Vector3(-180, 21, 124), null, typeof(Hints)), new Vector3(4, 4, 4), true);
        Make("Floating_Beam_Spawner", "Untagged", new Vector3(-20, 25, 100), null, typeof(Floating_Beam_Spawner));
        Make("GodrayScript", "Untagged", new Vector3(-30, 40, 120), null, typeof(GodrayScript), typeof(Renderer));
        // The particles array is assigned as a whole; editing elements of what the getter returns
        // would change only a copy.
        Make("PollenParticle", "Untagged", new Vector3(-100, 24, 130), null, typeof(ParticleEmitter), typeof(PollenParticle))
            .particleEmitter.particles = new[] { new Particle { position = Vector3.zero }, new Particle { position = Vector3.one }, new Particle { position = Vector3.up } };
        var scaleSource = Make("ScaleSource", "Untagged", new Vector3(0, -2, 0), null);
        // PositionToScaleY is given ScaleSource's transform, which sits two units below the
        // origin.
        Make("PositionToScaleY", "Untagged", Vector3.zero, null, typeof(PositionToScaleY)).GetComponent<PositionToScaleY>().generateScaleFromTransform = scaleSource.transform;
        // flyTrail1 to flyTrail5 line up at z 125 to 129 just ahead of the player's start.
        for (int i = 1; i <= 5; i++) Make("flyTrail" + i, "Untagged", new Vector3(-190, 23, 124 + i), null, typeof(FlyTrail));
    }

    static GameObject EnemyManagerArea(int level)
    {
        // For example, level 2 gives an area centred at x -90. The 30 by 10 by 30 trigger box is
        // the area the manager watches.
        var area = Box(Make("EnemyManager" + level, "Untagged", new Vector3(-170 + level * 40, 21, 190), null, typeof(EnemyManager)), new Vector3(30, 10, 30), true);
        var manager = area.GetComponent<EnemyManager>();
        // The area's level and two spawn points, five units out on x and z, are set after Make so
        // Art has already run.
        manager.level = level;
        manager.spawnPoints = new[] { Make("SpawnPoint1", "Untagged", new Vector3(5, 0, 5), area), Make("SpawnPoint2", "Untagged", new Vector3(-5, 0, 5), area) };
        return area;
    }

    /// <summary>
    /// Every prefab is registered under "_Prefabs/", the same prefix Enemy.RagDoll passes to
    /// Resources.Load.
    /// </summary>
    static void Prefab(string name, Func<GameObject> build) => Engine.RegisterPrefab("_Prefabs/" + name, build);

    static void Seed(string name, Type script) =>
        Prefab(name, () => Sphere(Make(name, "Untagged", Vector3.zero, null, script, typeof(Rigidbody)), 0.2f, false));

    /// <summary>An object with a name, tag, local position, parent and components; art fields get placeholders.</summary>
    public static GameObject Make(string name, string tag, Vector3 position, GameObject parent, params Type[] components)
    {
        // The tag is set as the object is created, before any component is added.
        var g = new GameObject(name) { tag = tag };
        // Parenting comes before the position so the position and the identity rotation are taken
        // relative to the parent.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = position;
        g.transform.localRotation = Quaternion.identity;
        // Placeholders are filled in as each component is added, so fields a caller sets
        // afterwards replace them.
        foreach (var type in components) Art(g.AddComponent(type));
        return g;
    }

    /// <summary>
    /// Each call adds a new BoxCollider and returns the object, so it can wrap Make directly.
    /// </summary>
    static GameObject Box(GameObject g, Vector3 size, bool trigger)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return g;
    }

    static GameObject Sphere(GameObject g, float radius, bool trigger)
    {
        // Unlike Box, Sphere reuses a SphereCollider already on the object and only resets its
        // radius and trigger flag.
        var sphere = g.GetComponent<SphereCollider>() ?? g.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = trigger;
        return g;
    }

    /// <summary>Every null Texture, AudioClip and Material field gets a blank placeholder named after it; arrays get five.</summary>
    static void Art(Component c)
    {
        // Only public instance fields are filled. Properties and private fields keep their
        // defaults.
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Fields of other types, and art fields that already hold a value, are skipped.
            if ((type != typeof(Texture) && type != typeof(AudioClip) && type != typeof(Material)) || f.GetValue(c) != null) continue;
            if (!f.FieldType.IsArray) { f.SetValue(c, Placeholder(type, f.Name)); continue; }
            // An array field called sounds, for example, gets five placeholders named sounds1 to
            // sounds5.
            var art = Array.CreateInstance(type, 5);
            for (int i = 0; i < 5; i++) art.SetValue(Placeholder(type, f.Name + (i + 1)), i);
            f.SetValue(c, art);
        }
    }

    static Object Placeholder(Type type, string name)
    {
        // Needs a public parameterless constructor, which Texture, AudioClip and Material have.
        // The name lets logs such as AudioSource.Play show which field was used.
        var art = (Object)Activator.CreateInstance(type);
        art.name = name;
        return art;
    }
}
