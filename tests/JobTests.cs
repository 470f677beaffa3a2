/*
 * Each test opens a Game on scene 0, 1 or 3, feeds it input lines and then checks printed output,
 * level state, scene objects and the calls recorded by FlurryAgent. Scene 2 is reached only
 * through the store. Round reads the shared single-player script, and two tests cut it by line
 * index, so adding or removing a non-comment line in round.txt shifts what every slice covers.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of the game, through the scenes that play/ registers.
public class JobTests
{
    /// <summary>
    /// A pads line names controllers after "pads ", joined by semicolons; this one names a single
    /// Xbox 360 pad, and tests append further names to it.
    /// </summary>
    const string Pad = "pads Xbox 360 Controller";

    static string[] Round()
    {
        // Keeps the lines whose text before any '#' is not blank, but returns each line whole,
        // trailing comment included; round.txt is read from the working directory.
        return File.ReadAllLines("round.txt").Where(line => line.Split('#')[0].Trim().Length > 0).ToArray();
    }

    [Fact]
    public void SinglePlayerRoundFromTheReadmeExample()
    {
        string[] round = Round();
        using (var game = new Game(0))
        {
            game.Do(round.Take(1).ToArray());
            Assert.True(game.Shows("Title: Press fire to start"));
            Assert.Equal(GameState.NotStarted, Game.Level.State);

            game.Do(round.Skip(1).Take(7).ToArray());
            Assert.Equal(GameState.Started, Game.Level.State);
            Assert.Equal("0", Game.Find<Jumper2>("Player1").attachedRock.name);
            Assert.True(Game.Level.IsLavaRising);
            Assert.Null(Game.Find("Chunk"));

            game.Do(round.Skip(8).Take(3).ToArray());
            Assert.NotNull(Game.Find("Chunk"));
            Assert.Equal(GameState.Ended, Game.Level.State);
            Assert.Equal("Lava", Game.Parameters("SinglePlayerDeath")["Object"]);
            Assert.True(game.Shows("Score: New highscore / 43 m"));

            game.Do(round.Skip(11).ToArray());
            Assert.Equal(2, game.Output.Count(line => line.EndsWith("scene 0 SinglePlayer")));
            Assert.True(game.Shows("RecordText: 43 m"));
            Assert.True(game.Shows("HighscoreScore: 43"));
        }
    }

    [Fact]
    public void HighscoreTableTakesTheLegacyKeyAndShowsThreeColumns()
    {
        // The saved table holds 50 by AAA and 40 by BBB, plus a legacy HighScore of 45. That 45 is
        // expected to enter as YOU between them, which moves BBB from slot 1 to slot 2, removes
        // the legacy key from the file and places the record line at y 50.
        using (var game = new Game(0, "Highscore0\ti\t50", "HighscoreName0\ts\tAAA", "Highscore1\ti\t40", "HighscoreName1\ts\tBBB", "HighScore\ti\t45"))
        {
            game.Do("60");
            Assert.True(game.Shows("HighscorePlace: 1ST / 2ND / 3RD"));
            Assert.True(game.Shows("HighscoreScore: 50 / 45 / 40"));
            Assert.True(game.Shows("HighscorePlayer: AAA / YOU / BBB"));
            Assert.True(game.Shows("RecordText: 50 m"));
            Assert.Equal(50f, Game.Find("RecordLine(Clone)").transform.position.y);

            string[] saved = File.ReadAllLines(PlayerPrefs.Path);
            Assert.Contains("Highscore1\ti\t45", saved);
            Assert.Contains("HighscoreName2\ts\tBBB", saved);
            Assert.DoesNotContain(saved, line => line.StartsWith("HighScore\t"));
        }
    }

    [Fact]
    public void MultiplayerRoundStartsWithTheReadyPlayersAndTheLastAliveWins()
    {
        using (var game = new Game(1))
        {
            // With two pads, only player 1 firing leaves the round unstarted. Once both fire, it
            // starts with just Player1 and Player2, since no third or fourth pad exists.
            game.Do(Pad + ";Xbox 360 Controller", "60", "70 Player1Fire");
            Assert.Equal(GameState.NotStarted, Game.Level.State);

            game.Do("70 Player1Fire Player2Fire");
            Assert.True(game.Shows("ReadySign(Clone)#2: Ready"));
            Assert.True(game.Shows("CountDownText: Starting"));
            Assert.Equal(GameState.Started, Game.Level.State);
            Assert.Null(Game.Find("Player3"));
            Assert.Null(Game.Find("Player4"));

            // Player 2 is expected to die to the camera, which leaves Player 1 as the winner.
            game.Do("30", "2 Player2Fire Player2X=1 Player2Y=1", "200");
            Assert.Equal("Camera", Game.Parameters("MultiPlayer")["Object"]);
            Assert.True(game.Shows("Score: Player 1 Wins!"));
            Assert.Equal(GameState.Ended, Game.Level.State);
        }
    }

    [Fact]
    public void HoldingSwitchSceneLoadsTheOtherRoundAndAnEarlyReleaseCancels()
    {
        using (var game = new Game(0))
        {
            // A short Player1Fire4 hold fills the switcher bar to between 0.3 and 0.5 of its
            // width. Releasing early logs CancelledSwitch, clears the text and stays in scene 0,
            // while a longer hold loads scene 1.
            game.Do(Pad, "20", "20 Player1Fire4");
            Assert.True(game.Shows("SwitcherText: Multiplayer"));
            Assert.InRange(Game.Find<ProgressBarScaler>("Switcher").Bar.localScale.x, 0.3f, 0.5f);

            game.Do("10");
            Assert.Equal("CancelledSwitch", Game.Events.Last());
            Assert.True(game.Shows("SwitcherText: -"));
            Assert.Equal(0, Application.loadedLevel);

            game.Do("60 Player1Fire4");
            Assert.Equal(1, Application.loadedLevel);
            Assert.Equal("MultiPlayer", Game.Parameters("SwitchedScreen")["Target"]);
            Assert.True(Game.Level.IsMultiPlayer);
        }
    }

    [Fact]
    public void HoldingQuitShowsTheCreditsAndExitsOnceReleased()
    {
        using (var game = new Game(0))
        {
            // A long Player1Fire2 hold sets the Quit state and shows the credits. The engine quits
            // only after release, with onEndSession as the last analytics call.
            game.Do(Pad, "20", "150 Player1Fire2");
            Assert.Equal(GameState.Quit, Game.Level.State);
            Assert.True(game.Shows("CreditsText: Made by the climbing team"));
            Assert.True(game.Shows("SwitcherText: Thanks for playing!"));
            Assert.True(game.Shows("ButtonRelease: Release the button to exit"));
            Assert.False(Engine.Quit);

            game.Do("5");
            Assert.True(Engine.Quit);
            Assert.Equal("onEndSession", FlurryAgent.Instance.Calls.Last().Method);
        }
    }

    [Fact]
    public void StoreFadesInBuysUnpaidAndQuitClosesThePopupBeforeLeaving()
    {
        using (var game = new Game(0))
        {
            // Player1Fire5 opens scene 2, whose fade-out renderer is off once the store has faded
            // in.
            game.Do(Pad, "20", "60 Player1Fire5");
            Assert.True(game.Shows("scene 2 StoreTest"));
            game.Do("60");
            Assert.Contains("PizzaStoreOpen", Game.Events);
            Assert.False(Game.Find<MeshRenderer>("FadeOut").enabled);

            game.Do("buy pizza");
            Assert.Equal("pizza", Game.Parameters("PurchaseStarted")["Product"]);
            Assert.Equal("PurchaseCancelled", Game.Events.Last());
            Assert.True(game.Shows("PopupFailed: The purchase did not go through"));

            // The first Player1Fire2 only closes the failed-purchase popup and stays in scene 2;
            // the second one leaves for scene 0.
            game.Do("2 Player1Fire2", "10");
            Assert.True(game.Shows("PopupFailed: -"));
            Assert.Equal(2, Application.loadedLevel);

            game.Do("2 Player1Fire2", "60");
            Assert.Equal(0, Application.loadedLevel);
            Assert.Equal("SinglePlayer", Game.Parameters("SwitchedScreen")["Target"]);
        }
    }

    [Fact]
    public void AnalyticsRecordTheRoundTheDeathByAChunkObjectAndTheSessionEnd()
    {
        using (var game = new Game(0))
        {
            game.Do(Pad, "10", "2 Fire1", "160", "1 Fire1", "20");
            // Moving object 3 onto the player makes it the cause of death, so the death parameters
            // name Spikes, FirstChunk and id 3, at height 1 in tens.
            Game.Find("3").transform.position = Game.Find("Player1").transform.position;
            game.Do("10");

            // The round event is timed, and the third call ends it with endTimedEvent after the
            // death is logged.
            Assert.Equal(new[] { "SinglePlayerGame", "SinglePlayerDeath", "SinglePlayerGame" }, Game.Events);
            Assert.True(FlurryAgent.Instance.Calls[0].Timed);
            Assert.Equal("endTimedEvent", FlurryAgent.Instance.Calls[2].Method);
            var death = Game.Parameters("SinglePlayerDeath");
            Assert.Equal("1", death["HeightInTens"]);
            Assert.Equal("Spikes", death["Object"]);
            Assert.Equal("FirstChunk", death["Chunk"]);
            Assert.Equal("3", death["ObjectId"]);

            game.Do("150 Player1Fire2", "5");
            Assert.Equal("Quit", Game.Parameters("SwitchedScreen")["Target"]);
            Assert.Equal("onEndSession", FlurryAgent.Instance.Calls.Last().Method);
        }
    }

    [Fact]
    public void EachKnownPadTypeGetsItsOwnSlotsAndUnknownPadsTheDefaultOnes()
    {
        using (var game = new Game(0))
        {
            // Adding a generic gamepad and a PS3 pad logs each pad's type by lowercased name:
            // index 1 is Unknown and index 2 is Ps3.
            game.Do(Pad, "2", Pad + ";Generic USB Gamepad;PLAYSTATION(R)3 Controller", "2");
            Assert.True(game.Shows("log: 1: generic usb gamepad == Unknown"));
            Assert.True(game.Shows("log: 2: playstation(r)3 controller == Ps3"));

            // Button numbers map per pad type: Fire4 is SwitchScene on the Xbox pad, Fire3 is
            // SwitchScene on the unknown pad and Fire15 is Jump on the PS3 pad. The next line
            // swaps the numbers, so none of these is held.
            game.Do("1 Player1Fire4 Player2Fire3 Player3Fire15");
            Assert.True(GUIInputHelper.Held(GUIButtons.SwitchScene, 0));
            Assert.True(GUIInputHelper.Held(GUIButtons.SwitchScene, 1));
            Assert.True(GUIInputHelper.Held(GUIButtons.Jump, 2));

            game.Do("1 Player1Fire3 Player2Fire4 Player3Fire");
            Assert.False(GUIInputHelper.Held(GUIButtons.SwitchScene, 0));
            Assert.False(GUIInputHelper.Held(GUIButtons.SwitchScene, 1));
            Assert.False(GUIInputHelper.Held(GUIButtons.Jump, 2));

            // With five pads connected, AnyButtonPressed is expected to give Nope.
            game.Do(Pad + ";a;b;c;d", "2");
            Assert.Equal(GUIButtons.Nope, GUIInputHelper.AnyButtonPressed());
        }
    }

    [Fact]
    public void CameraKeepsItsWidthSlidesInFollowsAndTheScreenShakesAndAnimates()
    {
        using (var game = new Game(0))
        {
            Transform camera = Game.Find("Camera").transform;
            Material lava = Game.Find<MeshRenderer>("Lava").material, background = Game.Find<MeshRenderer>("Background").material;
            var shakes = new System.Collections.Generic.List<Vector3>();
            var frames = new System.Collections.Generic.HashSet<float>();
            game.Do("1");
            float slidIn = camera.position.y;
            Assert.Equal(new Color(0.8f, 0.2f, 0).ToString(), background.GetColor("_TintColor").ToString());
            // Across 60 single steps, the shake should take more than 30 distinct values within a
            // magnitude of 0.02, and the lava offset should cycle through exactly 6 values.
            for (int i = 0; i < 60; i++)
            {
                game.Do("1");
                shakes.Add(ShakeManager.ShakeAmount);
                frames.Add(lava.mainTextureOffset.y);
            }
            Assert.Equal(8.4375f, Game.Find<Camera>("Camera").orthographicSize);
            Assert.True(camera.position.y > slidIn + 10);
            Assert.True(shakes.Distinct().Count() > 30);
            Assert.All(shakes, shake => Assert.InRange(shake.magnitude, 0f, 0.02f));
            Assert.Equal(6, frames.Count);

            float resting = camera.position.y;
            // Starting a round raises the camera further and turns the tint blue; after the later
            // 200 line, the tint's red should exceed 0.3.
            game.Do(Round().Skip(1).Take(7).ToArray());
            Assert.True(camera.position.y > resting + 2);
            Assert.Equal(new Color(0.2f, 0.3f, 0.6f).ToString(), background.GetColor("_TintColor").ToString());
            game.Do("200");
            Assert.True(background.GetColor("_TintColor").r > 0.3f);
        }
    }

    [Fact]
    public void PlayerTurnsItsSpriteAndJetpackAndPlaysItsSounds()
    {
        string[] round = Round();
        using (var game = new Game(0))
        {
            GameObject player = Game.Find("Player1");
            Transform jetpack = Game.Find("Jetpack").transform;
            Material sprite = Game.Find<MeshRenderer>("Plane").material;
            // After the first two round lines, the jump sound, launch particles and emission are
            // on, the jetpack sits at z -0.2 and the sprite is unflipped at offset 0.5.
            game.Do(round.Take(2).ToArray());
            Assert.True(Game.Find<AudioSource>("JumpSound").isPlaying);
            Assert.True(Game.Find<ParticleSystem>("Launch").isPlaying);
            Assert.True(Game.Find<ParticleSystem>("Particles").enableEmission);
            Assert.Equal(-0.2f, jetpack.localPosition.z, 3);
            Assert.Equal(1f, sprite.GetTextureScale("_MainTex").y);
            Assert.Equal(0.5f, sprite.GetTextureOffset("_MainTex").x);

            game.Do(round[2], "1 Player1X=1");
            Assert.True(Game.Find<AudioSource>("LandSound").isPlaying);
            Assert.True(Game.Find("Arrow").activeSelf);
            Assert.Equal(0f, sprite.GetTextureOffset("_MainTex").x);

            // This line flips the jetpack to z 0.2 and the sprite's y scale to -1. It also turns
            // the exploding rock's pieces into dynamic bodies on the DeadRocks layer.
            game.Do(round[3]);
            Assert.Equal(0.2f, jetpack.localPosition.z, 3);
            Assert.Equal(-1f, sprite.GetTextureScale("_MainTex").y);
            Assert.All(Game.Find<RockExploder>("ExplodingRock").GetComponentsInChildren<Rigidbody>(), piece =>
            {
                Assert.False(piece.isKinematic);
                Assert.Equal(Layers.DeadRocks, piece.gameObject.layer);
            });

            game.Do(round[4], round[5]);
            Assert.InRange(player.GetComponent<TrailRenderer>().time, 0.4f, 0.5f);

            // Kill is called directly, with Lava as the cause and null as the second argument.
            player.GetComponent<Jumper2>().Kill("Lava", null);
            Assert.True(Game.Find<AudioSource>("DeathSound").isPlaying);
        }
    }

    [Fact]
    public void SpinnersTurnTowardTheMouseAndTheStickAndRelayTheirStopSound()
    {
        using (var game = new Game(3))
        {
            // A mouse at 640,600 and a Horizontal of 1 should each turn a spinner away from 0
            // degrees.
            game.Do("30 mouse=640,600 Horizontal=1");
            Assert.NotEqual(0f, Game.Find("MouseSpinner").transform.rotation.eulerAngles.z);
            Assert.NotEqual(0f, Game.Find("StickSpinner").transform.rotation.eulerAngles.z);
            Assert.True(Game.Find<SpinAudio>("MouseSpinner").StopSound.isPlaying);
        }
    }

    [Fact]
    public void InputOverlayShowsTheInputsAndTheMouseFollowerReachesTheWinBoard()
    {
        using (var game = new Game(3))
        {
            // One labels line should show the stick at 0.5 and the held ButtonTest1 as True. The
            // follower should reach (5, 5, 0) from the mouse at 820,540, showing the win board and
            // setting timeScale to 0.
            game.Do("2 Player1X=0.5 ButtonTest1 mouse=820,540");
            Assert.True(game.Shows("labels: 0.5 | 0 | True | 0 | 0 | False"));
            Assert.Equal(new Vector3(5, 5, 0), Game.Find("Follower").transform.position);
            Assert.True(game.Shows("WinBoard: You win!"));
            Assert.Equal(0, Time.timeScale);
        }
    }

    [Fact]
    public void PropsSpawnSinkInLavaShakeKeepUpAndCatchUp()
    {
        using (var game = new Game(0))
        {
            // The scene should start with exactly four KilledByLava props, and one placed on the
            // player should start its child particle system.
            game.Do("1");
            Assert.Equal(4, Object.FindObjectsOfType(typeof(KilledByLava)).Length);

            var debris = (KilledByLava)Object.FindObjectOfType(typeof(KilledByLava));
            debris.transform.position = Game.Find("Player1").transform.position;
            game.Do("2");
            Assert.True(debris.GetComponentInChildren<ParticleSystem>().isPlaying);

            // Later, new props should spawn, at least one should sink with drag 1.25, and the
            // moved prop should finally be destroyed.
            game.Do("150");
            Assert.Contains(Object.FindObjectsOfType(typeof(KilledByLava)), d => ((KilledByLava)d).rigidbody.drag == 1.25f);
            Assert.True(Object.FindObjectsOfType(typeof(KilledByLava)).Length > 4);
            game.Do("200");
            Assert.True(debris.gameObject == null);

            Transform prop = Game.Find("CatchUpProp").transform;
            game.Do("2 Fire1", "160");
            Assert.Equal(FilterMode.Point, Game.Find<MeshRenderer>("Score").material.mainTexture.filterMode);
            // With the start rock lifted to y 200, the catch-up prop should climb to between 100
            // and 200. Pushed 5 down, it should be back at or above that height one step later.
            Game.Find("StartRock").transform.position = new Vector3(0, 200, 0);
            game.Do("30");
            float caughtUp = prop.position.y;
            Assert.InRange(caughtUp, 100f, 200f);
            prop.position -= Vector3.up * 5;
            game.Do("1");
            Assert.True(prop.position.y >= caughtUp);
        }
    }
}
