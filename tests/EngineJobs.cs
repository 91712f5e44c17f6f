/*
 * These tests drive the registered scenes one Player.Frame at a time, mostly in steps of 0.02 s.
 * Each case starts from Game.Begin, which deletes the saved prefs file, saves only the given
 * values and clears the captured console output. The checks read component fields found with
 * Game.Find, the lines in GUI.drawn, the captured output and PlayerPrefs. Player, Time, Screen,
 * QualitySettings and GUI are static and shared, so each case resets whatever an earlier one may
 * have left.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The jobs of src/ that need no web site: its requests fail, and the program runs so.</summary>
public class EngineJobs
{
    [Fact]
    public void LoaderLoadsEarthOrAsksToUpdate()
    {
        // The quality level is static and outlives earlier tests, so it is reset first. A saved
        // qual of 2 must give Simple, the enum's value at index 2 (Fastest 0, Fast 1, Simple 2).
        QualitySettings.currentLevel = QualityLevel.Good;
        Game.Begin("Loader", ("qual", 2));
        Player.Frame(0.02f);
        Assert.Equal(QualityLevel.Simple, QualitySettings.currentLevel);
        Assert.Equal("Earth", Player.scene);

        // A VersionINT of 6 with no Version saved makes the Loader show the update window rather
        // than load Earth.
        Game.Begin("Loader", ("VersionINT", 6));
        Player.Frame(0.02f);
        Assert.True(Game.Drawn("window \"There is a new version!\"") && Game.Drawn("button \"Download :)\""));
        // The typed line sets GUI.clicked to the label after "click ", so in the next frame's
        // OnGUI the button with exactly that text returns true.
        Player.Send("click Skip version :(");
        Player.Frame(0.02f);
        Assert.Equal(6, PlayerPrefs.GetFloat("Version"));
        Assert.Equal("Earth", Player.scene);

        Game.Begin("Loader", ("VersionINT", 6));
        // Sent before any frame, so the click is handled in the very frame that first draws the
        // window.
        Player.Send("click Download :)");
        Player.Frame(0.02f);
        Assert.Equal(6, PlayerPrefs.GetFloat("Version"));
        Assert.True(Game.Printed("open URL http://www.studio.example/images/files/EarthVSsetup.exe"));
        Assert.True(Player.quit);
    }

    [Fact]
    public void FpsCounterStepsTheQualityWithTheFrameRate()
    {
        Game.Begin("Earth", ("qual", 4));
        var counter = Game.Find<FPSCounter>();
        // A short interval keeps each measurement to a few frames. The test expects three fast
        // intervals to raise qual from 4 to 5, with 5 as the top. A slow interval must happen
        // three times in a row before qual drops back to 4.
        counter.updateInterval = 0.1f;
        Intervals(counter, 3, 0);
        Assert.Equal(5, PlayerPrefs.GetFloat("qual"));
        Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
        Intervals(counter, 3, 0);
        Assert.Equal(5, PlayerPrefs.GetFloat("qual"));
        Intervals(counter, 2, 50);
        Assert.Equal(5, PlayerPrefs.GetFloat("qual"));
        Intervals(counter, 1, 50);
        Assert.Equal(4, PlayerPrefs.GetFloat("qual"));
        Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
        var text = counter.guiText.text;
        Assert.Matches(@"^FPS \d+\.\d\d$", text);
        // Each slow frame sleeps 50 ms, so the measured rate stays under 20, well inside 1 to 25.
        Assert.InRange(float.Parse(text.Substring(4)), 1, 25);
    }

    /// <summary>Runs count intervals of the counter, each frame waiting the given real time.</summary>
    static void Intervals(FPSCounter counter, int count, int milliseconds)
    {
        for (var i = 0; i < count; i++)
        {
            // fpsM changes once per finished interval, so the loop waits for that change. The 5 s
            // cap of real time stops a counter that never changes from hanging the test.
            var step = counter.fpsM;
            var end = Environment.TickCount64 + 5000;
            while (counter.fpsM == step && Environment.TickCount64 < end)
            {
                Thread.Sleep(milliseconds);
                Player.Frame(0.02f);
            }
        }
    }

    [Fact]
    public void ForcesSteerTheBodyToTargetOneThenTargetTwo()
    {
        Game.Begin("Earth");
        var forces = Game.Find<Forces>();
        Game.RunTo(1);
        // Vector3 has no equality of its own here, so this compares the floats exactly: the body
        // must sit precisely on target 1.
        Assert.Equal(forces.target1.position, forces.transform.position);
        forces.target1.position = new Vector3(-3000, 0, 1000);
        Game.RunTo(2);
        // With target 1 moved only along z, the body's velocity must gain z and keep x at exactly
        // 0.
        Assert.True(forces.rigidbody.velocity.z > 0 && forces.rigidbody.velocity.x == 0);

        Game.RunTo(121);
        Assert.Equal(-1, forces.targ);
        Assert.InRange(forces.target1.position.y, -3000, 3000);
        Assert.InRange(forces.target2.position.y, -10000, 10000);
        Assert.True(forces.rigidbody.velocity.x > 0);
    }

    [Fact]
    public void EarthTurnsZoomsAndShowsTheClock()
    {
        Game.Begin("Earth");
        var mass = Game.Find<centermass>();
        // Game.Begin builds the scene but runs no frame, so values set here are in place before
        // the first Start and Update.
        mass.pivot = new Vector3(1, 2, 3);
        Game.Find<vint>().speedVint = 2;
        Game.RunTo(2);
        Assert.Equal(mass.pivot, mass.rigidbody.centerOfMass);
        // The expected field of view is 50 + sin(vremya / 100) × 15. For example, vremya 0 gives
        // 50, and vremya 157 gives about 65.
        Assert.InRange(Game.Find<Camera>().fieldOfView - (50 + Math.Sin(TimeNow.vremya / 100) * 15), -0.01, 0.01);
        Assert.InRange(Game.Find<vint>().transform.eulerAngles.y - TimeNow.vremya * 2, -0.1, 0.1);
        // Exactly one drawn label must look like hh:mm:ss, and it must read within −2 to +1 s of
        // the machine's clock.
        var clock = GUI.drawn.Select(d => Regex.Match(d, "^label \"(\\d\\d:\\d\\d:\\d\\d)\"")).Single(m => m.Success).Groups[1].Value;
        Assert.InRange((TimeSpan.Parse(clock) - DateTime.Now.TimeOfDay).TotalSeconds, -2, 1);
    }

    [Fact]
    public void AnyInputButSpaceQuits()
    {
        foreach (var input in new[] { "x", "mouse 1 0", "click", "blur" })
        {
            // The screen is reset to a 1024×768 window with the cursor shown, so the switch that
            // Earth makes in its first frame can be seen each time.
            Screen.SetResolution(1024, 768, false);
            Screen.showCursor = true;
            Game.Begin("Earth");
            Player.Frame(0.02f);
            Assert.True(Screen.width == 1920 && Screen.height == 1080 && Screen.fullScreen && !Screen.showCursor);
            Assert.False(Player.quit);
            Player.Send(input);
            Player.Frame(0.02f);
            Assert.True(Player.quit, input);
        }

        // A scene holding only quit shows that a typed space, handled in the first frame, does not
        // end the program.
        Player.Add("quit", () => new GameObject("Camera").AddComponent<quit>());
        Game.Begin("quit");
        Player.Send("space");
        Game.RunTo(1);
        Assert.False(Player.quit);
    }
}
