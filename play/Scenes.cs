// The scene builders stand in for the engine's scene files: objects, components, field values and
// blank placeholder art, as the engine's project settings and editor would set them. No game logic.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Sets the layer names and tags that the builders below assign, then binds each scene index to
    /// a builder that Engine.Load runs on every load of that index.
    /// </summary>
    public static void Register()
    {
        Engine.SetLayer(8, "Rocks");
        Engine.SetLayer(9, "DeadRocks");
        Engine.SetLayer(10, "Player");
        Engine.SetLayer(11, "Deadly");
        Engine.DefineTag("Player");
        Engine.DefineTag("Lava");
        Engine.DefineTag("Spikes");
        Engine.RegisterScene(0, "SinglePlayer", () => Round(false));
        Engine.RegisterScene(1, "MultiPlayer", () => Round(true));
        Engine.RegisterScene(2, "StoreTest", Store);
        Engine.RegisterScene(3, "Test", Test);
    }

    /// <summary>
    /// The position is set after the parent, so x and y are local to the parent; z stays 0.
    /// </summary>
    static GameObject Obj(string name, float x, float y, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Rigidbody Body(GameObject go, bool kinematic, bool gravity)
    {
        var body = go.AddComponent<Rigidbody>();
        body.isKinematic = kinematic;
        body.useGravity = gravity;
        return body;
    }

    static SphereCollider Sphere(GameObject go, float radius)
    {
        var c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        return c;
    }

    static BoxCollider Box(GameObject go, float width, float height, bool trigger)
    {
        var c = go.AddComponent<BoxCollider>();
        // Width and height lie in the x-y plane where the scenes are laid out; the depth on z is
        // fixed at 4.
        c.size = new Vector3(width, height, 4);
        c.isTrigger = trigger;
        return c;
    }

    static TextMesh Text(string name, string text, float x, float y, Transform parent = null)
    {
        var go = Obj(name, x, y, parent);
        // The renderer comes first, with a blank texture; Runner reads its enabled flag and
        // material alpha to decide whether the text counts as visible.
        go.AddComponent<MeshRenderer>().material.mainTexture = new Texture();
        var mesh = go.AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static AudioSource Sound(string name, Transform parent)
    {
        return Obj(name, 0, 0, parent).AddComponent<AudioSource>();
    }

    /// <summary>
    /// Rocks float without gravity, with mass 5 and drag 0.5; kinematic ones stay where placed and
    /// the others move under physics.
    /// </summary>
    static GameObject Rock(string name, float x, float y, float radius, bool kinematic)
    {
        var rock = Obj(name, x, y);
        rock.layer = Layers.Rocks;
        rock.AddComponent<RockRotater>();
        var body = Body(rock, kinematic, false);
        body.mass = 5;
        body.drag = 0.5f;
        Sphere(rock, radius);
        return rock;
    }

    static ProgressBarScaler Bar(GameObject go)
    {
        var scaler = go.AddComponent<ProgressBarScaler>();
        // The label sits half a unit above the bar; the bar is a child whose x scale SetProgress
        // sets from 0 to 1.
        scaler.Text = Text(go.name + "Text", string.Empty, 0, 0.5f, go.transform);
        scaler.Bar = Obj(go.name + "Bar", 0, 0, go.transform).transform;
        scaler.Bar.gameObject.AddComponent<MeshRenderer>();
        return scaler;
    }

    static ChunkScript Chunk(string name, float y, GameObject rockPrefab, GameObject spikesPrefab, int spikes)
    {
        var chunk = Obj(name, 0, y);
        var script = chunk.AddComponent<ChunkScript>();
        // Three rock spawners at fixed local spots; spike spawners sit at y 8 with x = 10 - 20i,
        // so one spike stands at x 10 and two stand at x 10 and -10.
        float[][] rocks = { new[] { 0f, 5f }, new[] { -5f, 10f }, new[] { 4f, 15f } };
        foreach (float[] at in rocks)
            Obj("RockSpawner", at[0], at[1], chunk.transform).AddComponent<RockSpawner>().Rock = rockPrefab;
        for (int i = 0; i < spikes; i++)
            Obj("SpikeSpawner", 10 - 20 * i, 8, chunk.transform).AddComponent<RockSpawner>().Rock = spikesPrefab;
        // The trigger sits at the Height the just-added ChunkScript holds, 30 units wide and 1
        // tall, with a kinematic body.
        var trigger = Obj("ChunkTrigger", 0, script.Height, chunk.transform);
        trigger.AddComponent<ChunkTrigger>();
        Body(trigger, true, false);
        Box(trigger, 30, 1, true);
        return script;
    }

    static GameObject Player(int number, float x, RockRotater startRock)
    {
        // 2.5 above the start rock's centre is the rock's radius 2 plus the player's radius 0.5,
        // so the player starts touching the rock.
        var player = Obj("Player" + number, x, startRock.transform.position.y + 2.5f);
        player.tag = "Player";
        player.layer = Layers.Player;
        var jumper = player.AddComponent<Jumper2>();
        jumper.controlType = ControlType.Relative;
        jumper.jumpSpeed = 15;
        jumper.attachedRock = startRock;
        // The number picks pad slot number - 1 and the axes PlayerNX and PlayerNY in
        // PlayerController.
        player.AddComponent<PlayerController>().PlayerNumber = number;
        player.AddComponent<SpriteSheet>();
        player.AddComponent<TrailRenderer>();
        // Dynamic but gravity-free, like the non-kinematic rocks.
        Body(player, false, false);
        Sphere(player, 0.5f);
        Obj("Plane", 0, 0, player.transform).AddComponent<MeshRenderer>();
        var jetpack = Obj("Jetpack", -0.3f, 0, player.transform);
        jetpack.transform.localPosition += new Vector3(0, 0, 0.2f);
        jetpack.AddComponent<JetpackScript>();
        Obj("Particles", 0, 0, jetpack.transform).AddComponent<ParticleSystem>();
        Obj("Launch", 0, 0, jetpack.transform).AddComponent<ParticleSystem>();
        player.AddComponent<PlayerRenderer>().arrow = Obj("Arrow", 0, 0, player.transform);
        var sounds = player.AddComponent<PlayerSounds>();
        sounds.Player = jumper;
        sounds.JumpSound = Sound("JumpSound", player.transform);
        sounds.LandSound = Sound("LandSound", player.transform);
        sounds.DeathSound = Sound("DeathSound", player.transform);
        player.AddComponent<PlayerScreenShaker>();
        return player;
    }

    // Scenes 0 and 1: the single-player and the multiplayer round.
    static void Round(bool multiPlayer)
    {
        var camera = Obj("Camera", 0, 0);
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 10;
        camera.AddComponent<CameraFollow>();
        camera.AddComponent<HorizontalOrthoCamFix>().width = 30;

        Obj("ShakeManager", 0, 0).AddComponent<ShakeManager>();
        var pads = Obj("Input", 0, 0);
        pads.AddComponent<GUIInputHelper>();
        pads.AddComponent<OuyaInputHandlerStalagflight>();

        // Prefab takes the rock out of the running scene, so only copies made from it appear.
        var rockPrefab = Engine.Prefab(Rock("Rock", 0, 0, 1.5f, false));
        var spikes = Obj("Spikes", 0, 0);
        spikes.tag = "Spikes";
        spikes.layer = Layers.Deadly;
        // The ChunkIdentifier lets RockSpawner.Spawn stamp each spike copy with its chunk's name;
        // rock copies have none and are left as they are.
        spikes.AddComponent<ChunkIdentifier>();
        Box(spikes, 2, 1, false);
        Engine.Prefab(spikes);

        var levelObject = Obj("LevelState", 0, 0);
        var level = levelObject.AddComponent<LevelState>();
        level.IsMultiPlayer = multiPlayer;
        // Two chunk templates at y 0: the normal one has one spike spawner and the hard one has
        // two.
        ChunkScript normal = Chunk("Chunk", 0, rockPrefab, spikes, 1), hard = Chunk("ChunkHard", 0, rockPrefab, spikes, 2);
        normal.RandomizeX = hard.RandomizeX = true;
        // Making a chunk a prefab pulls its whole tree out of the scene, spawners and trigger
        // included, so Wake and Start never reach them in the template itself.
        level.Chunks = new[] { Engine.Prefab(normal.gameObject) };
        level.ChunksHard = new[] { Engine.Prefab(hard.gameObject) };
        // ChunkContainer holds the same two templates as LevelState's two lists.
        levelObject.AddComponent<ChunkContainer>().Chunks = new[] { level.Chunks[0], level.ChunksHard[0] };
        level.Music = Sound("Music", levelObject.transform);
        level.LavaRisingSound = Sound("LavaRisingSound", levelObject.transform);
        var recordLine = Obj("RecordLine", 0, 0);
        Text("RecordText", string.Empty, 10, 0.5f, recordLine.transform);
        level.HighScoreLinePrefab = Engine.Prefab(recordLine);
        level.ReadySignPrefab = Engine.Prefab(Text("ReadySign", "Ready", 0, 0).gameObject);
        // Only the multiplayer round gets a countdown bar, 6 above the origin.
        if (multiPlayer)
        {
            level.CountDownPrefab = Engine.Prefab(Bar(Obj("CountDown", 0, 6)).gameObject);
        }

        var lava = Obj("Lava", 0, -10);
        lava.tag = "Lava";
        lava.AddComponent<LavaScript>();
        lava.AddComponent<MeshRenderer>();
        lava.AddComponent<LavaAnimator>();
        Body(lava, true, false);
        // The lava box is 60 by 20 with its centre 10 below the object, so from y -10 it spans -30
        // to -10 and its top edge is at the object's height.
        Box(lava, 60, 20, true).center = new Vector3(0, -10, 0);

        var background = Obj("Background", 0, 0, camera.transform);
        // As a child of the camera at local z 30, the background moves with the camera, 30 units
        // further along z.
        background.transform.localPosition = new Vector3(0, 0, 30);
        background.AddComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(0.2f, 0.3f, 0.6f));
        background.AddComponent<BackgroundTinter>().DestinationColor = new Color(0.8f, 0.2f, 0);
        var catchUp = Obj("CatchUpProp", 0, 0);
        catchUp.AddComponent<KeepUp>();
        catchUp.AddComponent<LavaCatchUp>().ObjectToCatchUpTo = camera.transform;

        // The players on their start rocks, rocks above to land on, the trigger of the first chunk.
        int players = multiPlayer ? 4 : 1;
        for (int i = 0; i < players; i++)
        {
            // Multiplayer starts four players at x -9, -3, 3 and 9, each on its own kinematic
            // start rock of radius 2 at y 0; single player stands at x 0.
            float x = multiPlayer ? -9 + 6 * i : 0;
            Player(i + 1, x, Rock("StartRock", x, 0, 2, true).GetComponent<RockRotater>());
        }
        // The exploding rock at (-4, 10) and its three kinematic pieces at local x -1, 0 and 1
        // stay fixed until RockExploder.Explode frees the pieces with gravity onto the dead-rocks
        // layer.
        var exploding = Rock("ExplodingRock", -4, 10, 1.5f, true);
        exploding.AddComponent<RockExploder>();
        for (int i = 0; i < 3; i++)
            Body(Obj("Piece", i - 1, 0, exploding.transform), true, false);
        Rock("Rock", 2, 17, 1.5f, false);
        // Unlike the templates, this chunk stays in the scene at y 22, so its spawners and trigger
        // are live from the first frame.
        Chunk("FirstChunk", 22, rockPrefab, spikes, 1).FirstChunk = true;

        var debris = Obj("Debris", 0, 0);
        // Debris is the only body built with gravity, with drag 1 and radius 0.3.
        Body(debris, false, true).drag = 1;
        Sphere(debris, 0.3f);
        debris.AddComponent<KilledByLava>();
        debris.AddComponent<ShakeParticles>();
        Obj("Particles", 0, 0, debris.transform).AddComponent<ParticleSystem>();
        Engine.Prefab(debris);
        // Both spawners copy the debris template: one is placed at y 30 over a 20-wide area, and
        // the other places four at start over 24 by 10 around y 5.
        var overTime = Obj("DebrisSpawner", 0, 30).AddComponent<Spawner>();
        overTime.ObjectToSpawn = debris;
        overTime.Delay = 1;
        overTime.Time = 2;
        overTime.SpawnArea = new Vector3(20, 0, 0);
        var atStart = Obj("StoneSpawner", 0, 5).AddComponent<Spawner>();
        atStart.ObjectToSpawn = debris;
        atStart.amountToSpawnAtStart = 4;
        atStart.SpawnArea = new Vector3(24, 10, 0);

        var gui = Obj("GUI", 0, 0).AddComponent<GameGUI>();
        gui.startGUI = Obj("StartScreen", 0, 0);
        Text("Title", multiPlayer ? "Hold fire to get ready" : "Press fire to start", 0, 6, gui.startGUI.transform);
        var columns = new[] { Column.Place, Column.Score, Column.Player };
        // Three high-score columns, place, score and player, stand side by side at x -6, 0 and 6.
        for (int i = 0; i < 3; i++)
            Text("Highscore" + columns[i], string.Empty, -6 + 6 * i, 3, gui.startGUI.transform).gameObject.AddComponent<HighscoreRenderer>().ColumnToRender = columns[i];
        gui.ingameGUI = Obj("InGameScreen", 0, 0);
        var score = Text("Score", string.Empty, 0, 8, gui.ingameGUI.transform).gameObject;
        score.AddComponent<CurrentScoreText>();
        score.AddComponent<ForceFontFiltering>();
        gui.creditsGUI = Obj("Credits", 0, 0);
        Text("CreditsText", "Made by the climbing team", 0, 4, gui.creditsGUI.transform);
        gui.buttonRelease = Text("ButtonRelease", "Release the button to exit", 0, -4, gui.creditsGUI.transform).renderer;
        // Credits are built inactive, so Engine.Wake skips their objects and they get no Awake
        // while hidden.
        gui.creditsGUI.SetActive(false);

        // The switcher bar at y -6 is a live ProgressBarScaler with SwitcherProgress on the same
        // object.
        Bar(Obj("Switcher", 0, -6)).gameObject.AddComponent<SwitcherProgress>();
    }

    static void Store()
    {
        var camera = Obj("Camera", 0, 0).AddComponent<Camera>();
        var fadeOut = Obj("FadeOut", 0, 0).AddComponent<MeshRenderer>();
        Obj("Input", 0, 0).AddComponent<GUIInputHelper>();
        var store = Obj("Store", 0, 0);
        var handler = store.AddComponent<OuyaHandler>();
        handler.Popup = Text("Popup", "Thank you for your purchase!", 0, 0).gameObject;
        handler.PopupFailed = Text("PopupFailed", "The purchase did not go through", 0, 0).gameObject;
        handler.Popup.SetActive(false);
        handler.PopupFailed.SetActive(false);
        var fade = store.AddComponent<StoreFadeIn>();
        fade.camera = camera;
        fade.fadeOut = fadeOut;
        // PlayJamServices shares the object with OuyaHandler, so the answer it sends with
        // SendMessage reaches the handler on this object.
        store.AddComponent<PlayJamServices>();
    }

    static void Test()
    {
        var camera = Obj("Camera", 0, 0);
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 10;
        foreach (bool mouse in new[] { true, false })
        {
            // Two spinners stand at x -6 and 6; only the mouse one is given the camera.
            var rock = Obj(mouse ? "MouseSpinner" : "StickSpinner", mouse ? -6 : 6, 0);
            rock.AddComponent<SpinnerTester>().controlCamera = mouse ? camera.GetComponent<Camera>() : null;
            var audio = rock.AddComponent<SpinAudio>();
            audio.StartSound = Sound("StartSound", rock.transform);
            audio.StopSound = Sound("StopSound", rock.transform);
        }
        Obj("InputTester", 0, 0).AddComponent<InputTester>();
        var follower = Obj("Follower", 0, 0);
        follower.tag = "Player";
        follower.AddComponent<MouseFollowScript>();
        Body(follower, true, false);
        Sphere(follower, 0.5f);
        var goal = Obj("Goal", 5, 5);
        Box(goal, 2, 2, true);
        var board = Text("WinBoard", "You win!", 0, 2, goal.transform).renderer;
        // The win board's renderer starts off, so Runner prints "You win!" only once it is
        // enabled; the cast holds because Text adds a MeshRenderer.
        board.enabled = false;
        goal.AddComponent<WinCondition>().WinBoard = (MeshRenderer)board;
    }
}
