/*
 * xUnit tests that drive a Game harness with scripted step strings and pref lines (tab-separated
 * key, type tag, value) and check the highscore table, record line, chunk choice, lava rise,
 * camera framing and purchase popup. Each test wraps its Game in using, so it is disposed before
 * the next one.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
    // Starts a round; the start's fire also jumps, straight up and back onto the start rock.
    static Game Started()
    {
        return new Game(0).Do("2 Fire1", "160");
    }

    // Dies at 2 m, on the frame after the start.
    static Game DiesAtTwoMetres(params string[] prefs)
    {
        var game = new Game(0, prefs).Do("1 Fire1", "1");
        // Killing Player1 by lava one step into the round fixes the reached height at 2 m; the 60
        // further steps let the death resolve.
        Game.Find<Jumper2>("Player1").Kill("Lava", null);
        return game.Do("60");
    }

    [Fact]
    public void HighscoreSlotGoesBelowATieAndNowhereInAFullTable()
    {
        // The table holds 5 m and 2 m, so a 2 m score ties BBB and goes below it, at index 2,
        // which is saved as HighscoreName2.
        using (var game = DiesAtTwoMetres("Highscore0\ti\t5", "HighscoreName0\ts\tAAA", "Highscore1\ti\t2", "HighscoreName1\ts\tBBB"))
        {
            Assert.Equal(new[] { "AAA", "BBB", "YOU" }, Game.Level.Highscores.Select(h => h.Name));
            Assert.Contains("HighscoreName2\ts\tYOU", File.ReadAllLines(PlayerPrefs.Path));
            Assert.True(game.Shows("Score: Height reached /  2 m /  / Highscore is /  5 m"));
        }
        // Builds five entries, heights 9 down to 5 (i = 0 gives 9, i = 4 gives 5), named P0 to P4;
        // 2 m beats none, so the table stays unchanged.
        string[] full = Enumerable.Range(0, 5).SelectMany(i => new[] { "Highscore" + i + "\ti\t" + (9 - i), "HighscoreName" + i + "\ts\tP" + i }).ToArray();
        using (var game = DiesAtTwoMetres(full))
        {
            Assert.Equal(new[] { 9, 8, 7, 6, 5 }, Game.Level.Highscores.Select(h => h.Height));
            Assert.True(game.Shows("Highscore is /  9 m"));
        }
        // With no prefs the table is empty, so any height counts as a new highscore.
        using (var game = DiesAtTwoMetres())
        {
            Assert.True(game.Shows("Score: New highscore / 2 m"));
        }
    }

    [Fact]
    public void RecordLineStaysUntilTheRecordHeightIsReached()
    {
        using (var game = new Game(0, "Highscore0\ti\t8", "HighscoreName0\ts\tAAA"))
        {
            // After the 5 steps below the 8 m record the line exists; 40 more steps reach it and
            // remove it.
            game.Do("60", "2 Fire1", "5");
            Assert.NotNull(Game.Find("RecordLine(Clone)"));
            game.Do("40");
            Assert.Null(Game.Find("RecordLine(Clone)"));
        }
    }

    [Fact]
    public void OnlyTheFirstChunkComesBeforeTheLavaAndHardChunksJoinAboveHardHeight()
    {
        using (var game = Started())
        {
            // Right after the start, 20 draws all give the plain chunk.
            Assert.All(Enumerable.Range(0, 20), i => Assert.Equal("Chunk", Game.Level.GetChunk().name));
            // Raises the start rock the player lands on to 300 m, above the height where hard
            // chunks join.
            Game.Find("StartRock").transform.position = new Vector3(0, 300, 0);
            game.Do("2");
            var names = Enumerable.Range(0, 40).Select(i => Game.Level.GetChunk().name).ToList();
            Assert.Contains("Chunk", names);
            Assert.Contains("ChunkHard", names);
        }
    }

    [Fact]
    public void LavaRisesAtDoubleSpeedForTwoSecondsAndStaysWithinAHundredMetres()
    {
        using (var game = Started())
        {
            Game.Find("StartRock").transform.position = new Vector3(0, 30, 0);
            game.Do("1");
            Assert.True(Game.Level.IsLavaRising);
            Assert.True(Game.Level.LavaRisingSound.isPlaying);
            game.Do("50");
            // Checks the lava at about 4 m after 50 steps and about 10 m after 150.
            Assert.InRange(Game.Level.LavaHeight, 3.9f, 4.1f);
            game.Do("100");
            Assert.InRange(Game.Level.LavaHeight, 9.9f, 10.1f);

            Game.Find("StartRock").transform.position = new Vector3(0, 300, 0);
            game.Do("2");
            // Two steps after the rock jumps to 300 m, the lava is pulled up to 202 to 203 m and
            // the round keeps going.
            Assert.InRange(Game.Level.LavaHeight, 202f, 203f);
            Assert.Equal(GameState.Started, Game.Level.State);
        }
    }

    [Fact]
    public void ADeadPlayersLowExtentFadesOutOfTheFraming()
    {
        using (var game = new Game(1))
        {
            game.Do("pads Xbox 360 Controller;Xbox 360 Controller;Xbox 360 Controller", "70 Player1Fire Player2Fire Player3Fire", "20");
            // Player3 jumps along the stick until its Jumper2 is disabled.
            game.Do("2 Player3Fire Player3X=1 Player3Y=1");
            while (Game.Find<Jumper2>("Player3").enabled) game.Do("1");
            float alive = Game.Level.CameraFocusRange(0);
            Assert.True(alive < 3, "the dead player still counts: " + alive);
            game.Do("400");
            Assert.InRange(Game.Level.CameraFocusRange(0), 4.7f, 4.8f);
            Assert.InRange(Game.Level.GetPlayerPositionCenter(), 2.49f, 2.5f);
        }
    }

    [Fact]
    public void APaidPurchaseOpensTheSuccessPopup()
    {
        using (var game = new Game(2).Do("1"))
        {
            ((PlayJamServices)Object.FindObjectOfType(typeof(PlayJamServices))).AnswerPaid();
            game.Do("buy pizza");
            Assert.Equal("PurchaseCompleted", Game.Events.Last());
            Assert.True(game.Shows("Popup: Thank you for your purchase!"));
        }
    }
}
