/*
 * Each test writes the controls and difficulty to PlayerPrefs.txt, builds a level scene from it
 * and runs it through Game.Play, reading the printed output, static fields and the prefs file
 * afterwards. Steps written as local iterators put assertions between commands, so the scene's
 * state is checked partway through a run. The prefs file and statics such as
 * CharacterMotor.acceleration1 carry over from one run to the next, which is why some tests
 * rebuild with Scenes.Level directly to keep earlier scores.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    // Held after the cannon's throw, Action dives into the gap.
    static readonly string[] Dive = { "wait 3.1", "hold Action" };

    /// <summary>
    /// WriteAllLines replaces the whole file, so every test that goes through here starts with only
    /// these two keys and no stored scores, totals or completion flags.
    /// </summary>
    static Dictionary<string, GameObject> Level(int index = 1, string controls = "Normal", string difficulty = "Lento")
    {
        File.WriteAllLines("PlayerPrefs.txt", new[] { "Controls=" + controls, "Difficulty=" + difficulty });
        return Scenes.Level(index);
    }

    [Fact]
    public void BoostsWhileSlowAndGroundedWithActionHeld()
    {
        Vignetting vignetting = Level()["Main Camera"].GetComponent<Vignetting>();
        IEnumerable<string> Steps()
        {
            // On the ground with Action held, acceleration is 100 after 0.1 s and falls to 10 by
            // 0.6 s. The vignette darkens while the boost lasts and starts to fade once it ends.
            yield return "hold Action";
            yield return "wait 0.1";
            Assert.Equal(100, CharacterMotor.acceleration1);
            Assert.True(vignetting.vignetteIntensity > 0 && vignetting.blurVignette > 0 && vignetting.chromaticAberrationIntensity > 0);
            yield return "wait 0.5";
            float dark = vignetting.vignetteIntensity;
            Assert.Equal(10, CharacterMotor.acceleration1);
            yield return "wait 0.1";
            Assert.True(vignetting.vignetteIntensity < dark);
        }
        Game.Play(Steps());
    }

    [Fact]
    public void DivesWithActionHeldInTheAir()
    {
        ParticleEmitter effect = Level()["Player"].GetComponent<ParticleEmitter>();
        IEnumerable<string> Steps()
        {
            // At 3.14 s, 0.04 s after Action is held in the air, gravity must already be 30000 and
            // the particle effect emitting.
            foreach (string command in Dive) yield return command;
            yield return "wait 0.04";
            Assert.Equal(30000, CharacterMotor.gravity1);
            Assert.True(effect.emit);
        }
        Game.Play(Steps());
    }

    [Fact]
    public void PlaysTheJumpClipOnceWhenLeavingTheGround()
    {
        Level();
        string output = Game.Play(new string[0]);
        // Assert.Single with a predicate passes only if exactly one printed line equals the clip
        // command.
        Assert.Single(output.Split('\n'), line => line == "animation salto");
        Assert.True(output.IndexOf("sound Cannon") < output.IndexOf("animation salto"));
    }

    [Fact]
    public void CannonPlaysItsSoundAndThrowsThePlayerOverTheGap()
    {
        Transform player = Level()["Player"].transform;
        IEnumerable<string> Steps()
        {
            // 3.3 s is past the 3.1 s that Dive waits for the throw, so the player is already high
            // and far along z.
            yield return "wait 3.3";
            Assert.Contains("sound Cannon", Game.Printed);
            Assert.True(player.position.y > 5 && player.position.z > 60);
        }
        Game.Play(Steps());
    }

    [Fact]
    public void FinishMarksTheLevelCompleteShowsThePointsAndLoadsTheMenu()
    {
        GameObject backdrop = Level()["Points backdrop"];
        // With no commands the scene runs on its own to the finish, and the menu load must be the
        // last line printed.
        Assert.EndsWith("LoadLevel MENU NEW\n", Game.Play(new string[0]));
        Assert.Equal(1, PlayerPrefs.GetInt("complete1-1"));
        Assert.True(backdrop.GetComponent<Renderer>().enabled);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EndOfRunOnAFallOrADeathShowsTheScoreAndLoads(bool death)
    {
        Dictionary<string, GameObject> scene = Level();
        Camera scoreCamera = scene["Score Camera"].GetComponent<Camera>();
        // The death case sets altezzamorte on the Score object to int.MinValue, and the fall case
        // moves Obstacle to x = 100. Both endings must print and store the same things.
        if (death) scene["Score"].GetComponent<LoadAndScore_legacy>().altezzamorte = int.MinValue;
        else scene["Obstacle"].transform.position = new Vector3(100, 0, 0);
        string output = Game.Play(Dive);
        Assert.Equal(Valori.punteggio, TotalScore.score);
        Assert.True(scoreCamera.enabled);
        // Three dots shown as 300 match totalDots = 3 below.
        Assert.Contains("TextMesh Bonus text: 3 = 300\nTextMesh Gold text: 1\n", output);
        Assert.Contains($"TextMesh Points text: {LoadAndScore_legacy.punteggio}\n best!\nLoadLevel LOADING\n", output);
        // The file starts empty, so this first run is a best score and the running totals hold one
        // run's worth.
        Assert.Equal(LoadAndScore_legacy.punteggio, PlayerPrefs.GetInt("score1-1"));
        Assert.Equal(3, PlayerPrefs.GetInt("totalDots"));
        Assert.Equal(1, PlayerPrefs.GetInt("fallen"));
    }

    [Fact]
    public void FloatIsPushedUp()
    {
        Transform floating = Level()["Float"].transform;
        IEnumerable<string> Steps()
        {
            yield return "wait 1";
            Assert.True(floating.position.y > 2.5f);
        }
        Game.Play(Steps());
    }

    [Fact]
    public void HudWidthFollowsTheCameraAspect()
    {
        Transform hud = Level()["HUD"].transform;
        Game.Play(new string[0]);
        // 2 / (16/9) = 1.125, compared to 4 decimal places.
        Assert.Equal(2 / (16f / 9f), hud.localScale.x, 4);
    }

    [Fact]
    public void AtomicInvertsTheButtonAndLandingResetsGravity()
    {
        Level(controls: "Atomic");
        IEnumerable<string> Steps()
        {
            // The player starts just above the track: released in the air, Action dives.
            yield return "wait 0.02";
            // After 0.02 s in the air with Action released, gravity is 30000. By 0.04 s it is back
            // to 150 on landing, and holding Action on the ground then gives acceleration 10, not
            // the 100 Normal controls give.
            Assert.Equal(30000, CharacterMotor.gravity1);
            yield return "wait 0.02";
            Assert.Equal(150, CharacterMotor.gravity1);
            Assert.Equal(100, CharacterMotor.acceleration1);
            yield return "hold Action";
            yield return "wait 0.04";
            Assert.Equal(10, CharacterMotor.acceleration1);
        }
        Game.Play(Steps());
    }

    [Theory]
    [InlineData("Forte", 3, "complete3-2")]
    [InlineData("Furioso", 6, "completeBonus-3")]
    [InlineData("Lento", 5, null)]
    public void CompletionKeyFollowsDifficultyAndLevel(string difficulty, int level, string key)
    {
        // The key suffix follows the difficulty: Lento gives 1 (complete1-1), Forte 2 and Furioso
        // 3. Level 6 is named Bonus, and level 5 writes no key at Lento because its random scene
        // needs a score over 10000.
        Level(level, difficulty: difficulty);
        Assert.EndsWith("LoadLevel MENU NEW\n", Game.Play(new string[0]));
        string[] keys = File.ReadAllLines("PlayerPrefs.txt").Where(l => l.StartsWith("complete")).ToArray();
        Assert.Equal(key == null ? new string[0] : new[] { key + "=1" }, keys);
    }

    [Fact]
    public void TwoEqualRunsAddUpTotalsAndTheTieKeepsTheBest()
    {
        Level();
        Assert.Contains("best!", Game.Play(Dive));
        int best = PlayerPrefs.GetInt("score1-1"), distance = PlayerPrefs.GetInt("totalDistance");
        // Scenes.Level is called directly so the first run's prefs stay. An equal run prints no
        // "best!" and keeps the stored best, but the totals double: 3 dots become 6 and one fall
        // becomes 2.
        Scenes.Level(1);
        Assert.DoesNotContain("best!", Game.Play(Dive));
        Assert.Equal(best, PlayerPrefs.GetInt("score1-1"));
        Assert.Equal(2 * distance, PlayerPrefs.GetInt("totalDistance"));
        Assert.Equal(6, PlayerPrefs.GetInt("totalDots"));
        Assert.Equal(2, PlayerPrefs.GetInt("fallen"));
    }

    [Fact]
    public void RandomSceneIsCompleteOnlyAbove10000()
    {
        Level(5);
        Game.Play(Dive);
        Assert.True(LoadAndScore_legacy.punteggio < 10000);
        Assert.Equal(0, PlayerPrefs.GetInt("completeRandom-1"));
        // Raising valoreBonus to 10000 lifts the second run's score over 10000, and only then is
        // completeRandom-1 set.
        Scenes.Level(5)["Player"].GetComponent<Valori>().valoreBonus = 10000;
        Game.Play(Dive);
        Assert.Equal(1, PlayerPrefs.GetInt("completeRandom-1"));
    }

    [Fact]
    public void RestartIsIgnoredWhilePausedAndReloadsOtherwise()
    {
        Level();
        // Restart pressed while paused must load nothing even after a second. Unpaused, the
        // restart load is the only line printed.
        Assert.DoesNotContain("LoadLevel", Game.Play(new[] { "hold Pause", "wait 0.1", "hold Restart", "wait 1" }));
        Level();
        Assert.Equal("LoadLevel LOADING\n", Game.Play(new[] { "hold Restart", "wait 0.1" }));
    }

    [Fact]
    public void FinalScoreShowsTheTotalFadesAndLoadsSceneZero()
    {
        // 1234.4 is printed as 1234. The fade colour is still unset at 3.9 s, has a non-black
        // _TintColor by 4.1 s, and scene 0 loads only after 6.9 s.
        TotalScore.score = 1234.4f;
        Material fade = Scenes.Final()["Fade"].GetComponent<Renderer>().material;
        IEnumerable<string> Steps()
        {
            yield return "wait 3.9";
            Assert.Empty(fade.colors);
            yield return "wait 0.2";
            Assert.NotEqual(Color.black, fade.colors["_TintColor"]);
            yield return "wait 2.8";
            Assert.DoesNotContain("LoadLevel", Game.Printed);
        }
        Assert.Equal("TextMesh Final score: 1234\nLoadLevel 0\n", Game.Play(Steps()));
    }
}
