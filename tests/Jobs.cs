/*
 * Plays the game's jobs through the scenes from Scenes, one engine frame at a time, and checks the
 * results. The engine keeps its state in statics, so the constructor reroutes Console output into
 * a per-test log and re-registers the scenes. It also resets input, time scale, the quit flag and
 * the saved level. Open, Wait, Tap and Pause advance frames, and Place and Crate put bodies on the
 * track laid out in Scenes.Level. Drawn and Shown read the last GUI pass, and Count reads printed
 * lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global, as in the engine: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/jobs.md, through the example's scenes and the stand-in's frames, each
/// followed by the rules that the job rests on. Taps and holds are at pixels from the top left.
/// </summary>
public class Jobs
{
    readonly StringWriter log = new StringWriter();

    public Jobs()
    {
        Console.SetOut(log);
        Scenes.Register();
        // Input, tilt, time scale and the quit flag are static and outlive a test; a paused test,
        // for example, leaves timeScale at 0.
        Input.Release();
        Input.acceleration = Vector3.zero;
        Time.timeScale = 1;
        Engine.quit = false;
        PlayerPrefs.SetInt("level", 0);
    }

    /// <summary>
    /// The car is looked up by tag on each use, so this gives the new car after a reload and null
    /// once the car is destroyed.
    /// </summary>
    static GameObject Car => GameObject.FindGameObjectWithTag("Player");

    static GameObject Named(string name) => Engine.objects.Find(o => o.name == name);

    static T Script<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    /// <summary>
    /// GUI.drawn holds only the last frame's OnGUI calls, one "Control (x, y, w, h) content" line
    /// each.
    /// </summary>
    static bool Drawn(string content) => GUI.drawn.Any(d => d.EndsWith(" " + content));

    /// <summary>
    /// Single throws unless exactly one line starts with the label and rect. For example, "Label
    /// (640, 48, 100, 100) 0.9" gives "0.9".
    /// </summary>
    static string Shown(string label) => GUI.drawn.Single(d => d.StartsWith(label + " ")).Substring(label.Length + 1);

    int Count(string line) => log.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    /// <summary>
    /// Load only builds the objects; their Awake, Start and first Update run in the frame that
    /// follows.
    /// </summary>
    static void Open(int scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Seconds become whole frames at 30 a second: 0.5 s is 15 frames and 0.1 s is 3.
    /// </summary>
    static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * Engine.framesPerSecond); i++) Engine.Frame();
    }

    static void Tap(float x, float y)
    {
        // The first Button whose rect contains the tap takes it in this frame's GUI pass. The
        // engine drops the tap after OnGUI either way.
        Input.Tap(x, y);
        Engine.Frame();
    }

    static void Pause()
    {
        // The Pause button reads as down for exactly one frame; then every button and finger is
        // released.
        Input.Press("Pause");
        Engine.Frame();
        Input.Release();
    }

    /// <summary>Puts a body at x on the track, moving along it at that speed.</summary>
    static void Place(GameObject body, float x, float speed)
    {
        // A height of 0.7 matches the car's build, which keeps the body clear of the ground boxes.
        body.transform.position = new Vector3(x, 0.7f, 0);
        body.rigidbody.velocity = new Vector3(speed, 0, 0);
    }

    static GameObject Crate(float x, float speed)
    {
        var crate = new GameObject("Crate");
        crate.AddComponent<Collider>();
        crate.AddComponent<Rigidbody>();
        Place(crate, x, speed);
        return crate;
    }

    static void Win()
    {
        // The car overlaps the finish at x 1000 once its centre passes 998.5, which takes about
        // 0.05 s here, well inside the wait.
        Place(Car, 997, 30);
        Wait(0.2f);
    }

    [Fact]
    public void MainMenu_PlayOpensTheGridExitAsksNoGoesBackYesQuits()
    {
        // Taps at (300, 250) and (500, 250) hit Play and Exit; on the exit question, the same two
        // spots are Yes and No.
        Open(0);
        Tap(300, 250);
        Assert.True(Drawn("LevelImages1"));
        Open(0);
        Tap(500, 250);
        Assert.True(Drawn("ExitQuestionImage"));
        Tap(500, 250);
        Engine.Frame();
        Assert.True(Drawn("ingame"));
        Assert.False(Engine.quit);
        Tap(500, 250);
        Tap(300, 250);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelGrid_LevelOneLoadsThroughFade1ASecondAfterTheTap()
    {
        Open(0);
        Tap(300, 250);
        // The tap at (130, 96) hits the level 1 cell. The load comes a second later, so at 0.9 s
        // the menu is still loaded, and by 1.1 s fade1 is.
        Tap(130, 96);
        Assert.True(Drawn("LOADING..."));
        Assert.Equal(1, Count("sound StartSound"));
        Assert.False(Named("Music").GetComponent<AudioSource>().isPlaying);
        Wait(0.9f);
        Assert.Equal(0, Application.loadedLevel);
        Wait(0.2f);
        Assert.Equal("fade1", Engine.scenes[Application.loadedLevel].name);
    }

    [Fact]
    public void LevelGrid_ALockedLevelRefusesAnOpenOneLoadsAndDoneIconsShow()
    {
        PlayerPrefs.SetInt("level", 2);
        Open(0);
        Tap(300, 250);
        // With level 2 saved, the level 3 cell at (250, 96) is locked and only plays the refusal
        // sound. The level 2 cell at (190, 96) opens directly, with no fade scene.
        Tap(250, 96);
        Assert.Equal(1, Count("sound none"));
        Assert.False(Drawn("LOADING..."));
        Assert.True(Drawn("levend1"));
        Assert.True(Drawn("LevelImages2"));
        Tap(190, 96);
        Wait(1.1f);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelGrid_TheDemoShowsFiveLevelsAndTheFullVersionButton()
    {
        PlayerPrefs.SetInt("level", 30);
        Open(0);
        Tap(300, 250);
        Assert.True(Drawn("LevelImages5"));
        Assert.False(Drawn("LevelImages6"));
        Tap(660, 400);
        Assert.Equal(1, Count("open market://details?id=com.example.musclecar"));
        Tap(400, 380);
        Engine.Frame();
        Assert.True(Drawn("ingame"));
    }

    [Fact]
    public void LevelGrid_TheFullBuildOpensLevelTenThroughFade2()
    {
        PlayerPrefs.SetInt("level", 10);
        Open(0);
        // This is set after the first frame has run the script's Awake and Start.
        Script<mainmenu>().demo = false;
        Tap(300, 250);
        Assert.False(Drawn("full"));
        Tap(650, 96);
        Wait(1.1f);
        Assert.Equal("fade2", Engine.scenes[Application.loadedLevel].name);
    }

    [Fact]
    public void CheckIn_TheMenuAndPauseButtonsCallTheService()
    {
        Open(0);
        Tap(180, 400);
        Open(1);
        Pause();
        Tap(700, 280);
        Assert.Equal(2, Count("checkin"));
    }

    [Fact]
    public void Fade_TheImageFadesInStaysAndOutThenTheLevelLoads()
    {
        // Index 31 is fade1. Its texture's alpha is about 0.5 at 1 s and back to 0 by 2.5 s, and
        // level 1 loads within the next 100 frames.
        Open(31);
        var fader = Script<GUITexture>();
        Wait(1);
        Assert.Equal(0.5f, fader.color.a, 0.05f);
        Wait(1.5f);
        Assert.Equal(0f, fader.color.a, 0.05f);
        Assert.Equal(31, Application.loadedLevel);
        for (int i = 0; i < 100 && Application.loadedLevel == 31; i++) Engine.Frame();
        Assert.Equal(2, Count("2"));
        Assert.True(Drawn("LOADING..."));
        Assert.Equal(1, Application.loadedLevel);
        Open(34);
        Wait(6);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void StartLine_PlaysItsSoundAndStartsTheClockOnce()
    {
        Open(1);
        Place(Car, 8, 20);
        Wait(1);
        Assert.Equal("0.9", Shown("Label (640, 48, 100, 100)"));
        Place(Car, 14, -20);
        Wait(0.5f);
        Assert.Equal(1, Count("sound start"));
        Assert.Equal(1, Count("Start"));
    }

    [Fact]
    public void Zones_ANonPlayerChangesNothingButFallsIntoTheKillZone()
    {
        Physics.gravity = Vector3.zero;
        Open(1);
        // The crates at the start line, the gravity zone and the finish must change nothing. The
        // one heading left from −50 reaches the kill zone in about a quarter second, is still
        // present at 1 s, and is gone by 3 s.
        Crate(8, 50);
        Crate(830, 50);
        Crate(990, 50);
        var fallen = Crate(-50, -30);
        Wait(1);
        Assert.Equal(0, Script<Main_Logik>().stars);
        Assert.NotNull(Named("Star"));
        Assert.Equal(20, Script<nitro>().miliseconds);
        Assert.Equal(0, Physics.gravity.y);
        Assert.Equal(0, Count("sound start") + Count("sound finish"));
        Assert.False(Drawn("wintex") || Drawn("lost"));
        Assert.Contains(fallen, Engine.objects);
        Wait(2);
        Assert.DoesNotContain(fallen, Engine.objects);
    }

    [Fact]
    public void Pedals_PushTheCarAndArePlacedByScreenSize()
    {
        Open(1);
        Assert.Equal("(672, 12, 96, 120)", Named("Gas").GetComponent<GUITexture>().GetScreenRect().ToString());
        // The hold at (720, 400) from the top is (720, 80) on the screen, inside the gas rect of x
        // 672 to 768 and y 12 to 132.
        Input.Hold(720, 400);
        Wait(0.5f);
        Assert.Equal(100, Car.rigidbody.velocity.x, 1);
        Input.Release();
        Input.Hold(96, 400);
        Wait(1);
        Assert.Equal(-100, Car.rigidbody.velocity.x, 1);
    }

    [Fact]
    public void Pedals_DoNothingWhileTheWheelsAreOffTheGround()
    {
        Open(1);
        // At x 850 the car is over the gap between the ground pieces.
        Place(Car, 850, 0);
        Input.Hold(720, 400);
        Wait(0.5f);
        Assert.Equal(0, Car.rigidbody.velocity.x);
    }

    [Fact]
    public void Tilt_TurnsTheCar()
    {
        Open(1);
        Input.acceleration.y = 1;
        Wait(1);
        Assert.True(Car.transform.TransformDirection(Vector3.right).y > 0.1f);
    }

    [Fact]
    public void Hud_ShowsTheSpeedEngineSoundScreenshotAndRestarts()
    {
        Open(1);
        Place(Car, 40, 20);
        Engine.Frame();
        Assert.Equal("20", Shown("Label (320, 430, 100, 100)"));
        Assert.Equal(0.7f, Car.GetComponent<AudioSource>().volume, 3);
        Assert.Equal(1.2f, Car.GetComponent<AudioSource>().pitch, 3);
        Input.Press("Jump");
        Engine.Frame();
        Assert.Equal(1, Count("screenshot Screenshot.png"));
        Tap(40, 90);
        Engine.Frame();
        Assert.Equal(0, Car.transform.position.x);
    }

    [Fact]
    public void Nitro_BoostsTheGroundedCarDrainsTheBarAndThePickupRefills()
    {
        Open(1);
        var tank = Script<nitro>();
        // The hold at (600, 400) is (600, 80) on the screen, inside the nitro button.
        Input.Hold(600, 400);
        Wait(0.1f);
        Assert.Equal(1, Count("sound boost"));
        Assert.True(Car.rigidbody.velocity.x > 5);
        Assert.True(tank.miliseconds < 20);
        Assert.True(tank.nscal.pixelInset.height < 32.4f);
        Input.Release();
        // Moving from 45 at 30, the car's centre passes 48.5 after about 0.12 s, and the car then
        // meets the pickup at x 50.
        Place(Car, 45, 30);
        Wait(0.5f);
        Assert.Equal(1, Count("sound azot_up"));
        Assert.Equal(80, tank.miliseconds);
        Input.Hold(600, 400);
        Wait(0.1f);
        Assert.True(tank.miliseconds < 80);
    }

    [Fact]
    public void Nitro_OneUnitOfFuelLastsATenthOfASecondAndAnEmptyTankGivesNoBoost()
    {
        Open(1);
        Place(Car, 100, 0);
        // While held, 20 units of fuel drop to 10 after 1 s and to 0 by 2.1 s. After that the
        // speed stops changing.
        Input.Hold(600, 400);
        Wait(1);
        Assert.Equal(10, Script<nitro>().miliseconds);
        Wait(1.1f);
        Assert.Equal(0, Script<nitro>().miliseconds);
        float speed = Car.rigidbody.velocity.x;
        Wait(0.5f);
        Assert.Equal(speed, Car.rigidbody.velocity.x);
    }

    [Fact]
    public void AirTime_TwoSecondsOffTheGroundPlaysTheAirSoundOnce()
    {
        Open(1);
        // Moving from 795 at 50, the car's centre is over the gap (800 to 900) from 0.1 s to 2.1
        // s.
        Place(Car, 795, 50);
        Wait(1.9f);
        Assert.Equal(0, Count("sound avi"));
        Wait(1);
        Assert.Equal(1, Count("sound avi"));
    }

    [Fact]
    public void Crash_AHardHitCostsEnergyAndBelowZeroTheCarExplodes()
    {
        Open(1);
        var car = Car;
        var drive = Script<car_control>();
        // Moving from 390 at 100, the car overlaps the block (x 394 to 406) in the first frame,
        // once its centre passes 393.
        Place(car, 390, 100);
        Wait(0.5f);
        Assert.Equal(90, drive.energy, 3);
        Assert.Equal(1, Count("sound crush1") + Count("sound crush2"));
        Assert.Equal(230.4f, drive.GUILive.pixelInset.width, 2);
        Assert.Equal(0.9f, drive.GUILive.color.g, 3);
        for (int i = 0; i < 2; i++)
        {
            // Each pass starts at 380, clear of the block. The 3 frames at 500 a second go to
            // 396.7, 413.3 and 430, which is in and then out, so every pass counts as a fresh hit.
            Place(car, 380, 500);
            Wait(0.1f);
        }
        Assert.Null(Car);
        Assert.NotNull(Named("expl(Clone)"));
        Assert.NotNull(Named("Demcar(Clone)"));
        Assert.True(Drawn("lost"));
    }

    [Fact]
    public void Crash_AHitBelowSevenCostsNothing()
    {
        Open(1);
        Place(Car, 390, 6);
        Wait(1);
        Assert.Equal(100, Script<car_control>().energy);
        Assert.Equal(0, Count("sound crush1") + Count("sound crush2"));
    }

    [Fact]
    public void Obstacle_TurnsRedWhileTouchedAndFadesBackToWhite()
    {
        Open(1);
        var paint = Named("Obstacle").GetComponent<Renderer>().material;
        // At 30 a second the car touches the block from about 0.1 s to 0.57 s, so it is touching
        // at the 0.2 s check.
        Place(Car, 390, 30);
        Wait(0.2f);
        Assert.Equal(0, paint.color.g);
        Wait(2.5f);
        Assert.Equal(1, paint.color.g, 3);
    }

    [Fact]
    public void KillZone_SplashesStopsTheCameraAndOpensTheLosePanelOverAFrozenGame()
    {
        Open(1);
        var car = Car;
        var cam = GameObject.FindGameObjectWithTag("MainCamera");
        // Moving from −50 at −30, the car's centre passes −57, the edge of the kill zone, after
        // about 0.23 s.
        Place(car, -50, -30);
        Wait(0.5f);
        Assert.NotNull(Named("Splash(Clone)"));
        Assert.True(Drawn("lost"));
        float stopped = cam.transform.position.x;
        // The car is placed with velocity −30 but must still be at −40 after 2.5 s, because the
        // game is frozen.
        Place(car, -40, -30);
        Wait(2.5f);
        Assert.Equal(stopped, cam.transform.position.x);
        Assert.Equal(-40, car.transform.position.x);
    }

    [Fact]
    public void LosePanel_AgainReloadsTheLevelAndExitGoesToTheMenu()
    {
        Open(3);
        Place(Car, -50, -30);
        Wait(0.5f);
        // On the lose panel, (700, 280) is the check-in, (300, 250) is Again and (500, 250) is
        // Exit.
        Tap(700, 280);
        Assert.Equal(1, Count("checkin"));
        Tap(300, 250);
        Engine.Frame();
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(0, Car.transform.position.x);
        Assert.False(Drawn("lost"));
        Place(Car, -50, -30);
        Wait(0.5f);
        Tap(500, 250);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Pause_FreezesAndSilencesUntilContinueAndExitGoesToTheMenu()
    {
        Open(1);
        Place(Car, 0, 10);
        // With the time scale at 0, deltaTime is 0, so the car keeps its speed of 10 but does not
        // move.
        Pause();
        float x = Car.transform.position.x;
        Wait(0.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Car.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(x, Car.transform.position.x);
        Tap(300, 250);
        Wait(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Car.GetComponent<AudioSource>().isPlaying);
        Assert.True(Car.transform.position.x > x);
        Pause();
        Tap(500, 250);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Star_SpinsAndCountsOnce()
    {
        Open(1);
        var spinning = Named("Star");
        Assert.NotEqual(System.Numerics.Quaternion.Identity, spinning.transform.rotation);
        // Moving from 25 at 20, the car reaches the star at x 30 once its centre passes 29, which
        // takes 0.2 s.
        Place(Car, 25, 20);
        Wait(0.5f);
        Assert.Equal(1, Script<Main_Logik>().stars);
        Assert.Equal(1, Count("sound star"));
        Assert.DoesNotContain(spinning, Engine.objects);
    }

    [Fact]
    public void Finish_TheWinPanelShowsTheStatsAndContinueLoadsTheNextLevel()
    {
        Open(1);
        // The car crosses the start in the first frame. After the second Place it reaches the
        // finish about 4.1 s later, since (998.5 − 795) / 50 = 4.07.
        Place(Car, 8, 50);
        Wait(0.2f);
        Place(Car, 795, 50);
        Wait(5);
        Assert.Equal(1, Count("sound finish"));
        Assert.True(Drawn("2 Sec"));
        Assert.True(Drawn("50 km/h"));
        Assert.True(Drawn("4.2 Sec"));
        Tap(700, 280);
        Assert.Equal(1, Count("checkin"));
        Tap(500, 400);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Finish_AgainReplaysAndContinueGoesToTheFadeSceneOrTheCredits()
    {
        Open(1);
        Win();
        // On the win panel, (300, 400) is Again and (500, 400) is Continue.
        Tap(300, 400);
        Engine.Frame();
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(Drawn("wintex"));
        Open(9);
        Win();
        Tap(500, 400);
        Assert.Equal("fade2", Engine.scenes[Application.loadedLevel].name);
        Open(30);
        Win();
        Tap(500, 400);
        Assert.Equal("titri", Engine.scenes[Application.loadedLevel].name);
    }

    [Fact]
    public void Finish_AZoneWithOnlyFinishWinsTheLevelAndGoes()
    {
        Open(1);
        var zone = new GameObject("Finish only");
        // A default 1-unit trigger sits at x 100. The car from 95 at 30 meets it once its centre
        // passes 98.5, about 0.12 s in.
        zone.transform.position = new Vector3(100, 0, 0);
        var box = zone.AddComponent<Collider>();
        box.isTrigger = true;
        zone.AddComponent<Finish>();
        Engine.Frame();
        Place(Car, 95, 30);
        Wait(0.5f);
        Assert.True(Drawn("wintex"));
        Assert.DoesNotContain(zone, Engine.objects);
    }

    [Fact]
    public void Progress_PlayingAndWinningRaiseTheSavedLevelAndNeverLowerIt()
    {
        PlayerPrefs.SetInt("level", 2);
        // Opening level 5 raises the saved level from 2 to 5. Winning level 3 leaves it at 5, and
        // winning level 5 lifts it to 6.
        Open(5);
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Open(3);
        Win();
        Assert.True(Drawn("wintex"));
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Open(5);
        Win();
        Assert.Equal(6, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void Camera_FollowsTheCar()
    {
        Open(1);
        Place(Car, 0, 30);
        Wait(1);
        Assert.Equal(Car.transform.position.x, GameObject.FindGameObjectWithTag("MainCamera").transform.position.x);
    }

    [Fact]
    public void GravityZone_SetsTheWorldsGravityWhenThePlayerEnters()
    {
        Open(1);
        // The gravity zone spans x 840 to 860. The car from 835 at 50 enters it once its centre
        // passes 839, after about 0.08 s.
        Place(Car, 835, 50);
        Wait(0.5f);
        Assert.Equal(-20, Physics.gravity.y);
    }

    [Fact]
    public void MenuLight_FlickersWithABuzzUntilALevelLoads()
    {
        Open(0);
        var light = Named("Music").GetComponent<Renderer>();
        bool hidden = false;
        for (int i = 0; i < 70; i++)
        {
            Engine.Frame();
            hidden |= !light.enabled;
        }
        Assert.True(hidden);
        Assert.True(light.enabled);
        Assert.Equal(1, Count("sound lamp2"));
        Wait(1);
        // The grid tap starts the load; no second buzz plays in the 0.9 s before the scene
        // changes.
        Tap(300, 250);
        Tap(130, 96);
        Wait(0.9f);
        Assert.Equal(1, Count("sound lamp2"));
    }
}
