/*
 * Fills Engine.scenes with named build actions in load order: 0 mainmenu, 1 to 30 level1 to
 * level30, 31 to 33 fade1 to fade3, and 34 titri. Engine.Load and Application.LoadLevel find a
 * scene in this list by index or by name, so Register has to run before the first load. Each build
 * prints "scene INDEX NAME" and then creates objects with the game's scripts attached through
 * Add<T>. The helpers Box, Gui, Sound and Prefab make the colliders, GUI textures, sources and
 * off-scene prefabs those scripts are wired to.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's scenes, built from the real scripts in the build order that they load by: 0 the
/// menu, 1 to 30 the levels, then the fade scenes and the credits. Art and sounds are placeholders
/// named after their fields; the inspector values are picked so that every job can be played.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first lets Register run again, as every test's constructor does, without
        // appending a second set of scenes after index 34.
        Engine.scenes.Clear();
        Add("mainmenu", Menu);
        for (int n = 1; n <= 30; n++)
        {
            // A fresh copy on each pass is needed because the for loop has a single variable.
            // Without it, every lambda would read that variable after the loop and build level 31.
            int level = n;
            Add("level" + n, () => Level(level));
        }
        // The argument becomes the fader's LevelIndex. The fade test expects fade1 to lead on to
        // level 1 and titri to lead back to the menu.
        Add("fade1", () => Fader(1));
        Add("fade2", () => Fader(10));
        Add("fade3", () => Fader(20));
        Add("titri", () => Fader(0));
    }

    static void Add(string name, Action build)
    {
        int index = Engine.scenes.Count;
        Engine.scenes.Add((name, () =>
        {
            Console.WriteLine($"scene {index} {name}");
            build();
        }));
    }

    static void Menu()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<AudioSource>();
        var music = new GameObject("Music");
        Add<muscle>(music);
        music.AddComponent<Renderer>();
        Sound(music, "music").Play();
        var menu = Add<mainmenu>(cam);
        // The free build: the grid stops after level 5 and shows the full-version button.
        menu.demo = true;
        menu.LevelImages = Textures("LevelImages");
        menu.levend = Textures("levend");
        menu.MusicObject = music;
    }

    /// <summary>A track along x: kill zone, start, star, nitro pickup, obstacle, gap and finish.</summary>
    static void Level(int n)
    {
        // A solid 2 by 0.6 box at height 0.7 spans y 0.4 to 1.0, so it never overlaps the ground
        // boxes, whose tops are at y 0. The distance |0.7 − (−0.5)| = 1.2 is not below (0.6 + 1) /
        // 2 = 0.8.
        var car = Box("Car", 0, 0.7f, 2, 0.6f, false);
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        Sound(car, "engine").Play();
        var drive = Add<car_control>(car);
        // These are set by hand because Add<T> fills single AudioClip fields, not arrays.
        drive.crush = new[] { new AudioClip { name = "crush1" }, new AudioClip { name = "crush2" } };
        drive.expl = Prefab("expl");
        drive.Demcar = Prefab("Demcar");
        drive.upx = 0.1f;
        drive.upy = 1.5f;
        drive.upw = 1;
        drive.uph = 1;
        // With position (0.5, 0.5), the screen rect starts at x = 0.5 × 800 − 400 = 0 and y = 0.5
        // × 480 + 167 = 407, and it is 256 wide. The crash test expects 256 × 0.9 = 230.4 at 90
        // energy.
        drive.GUILive = Gui("Energy", -400, 167, 256, 64);
        drive.GUILive.transform.position = new Vector3(0.5f, 0.5f, 0);

        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 3, -10);
        cam.AddComponent<AudioSource>();
        Add<camera>(cam).tar = car;
        var logic = Add<Main_Logik>(cam);
        // Levels 9 and 19 continue through a fade scene: fade2 after 9 and fade3 after 19. Level
        // 30 is flagged as the last level and also gets the endgame script.
        logic.fadel = n == 9 || n == 19;
        logic.stlevel = n == 9 ? "fade2" : "fade3";
        logic.endgame = n == 30;
        if (n == 30) cam.AddComponent<endgame>();

        Pedal("Gas", 8.4f, car, 6000);
        Pedal("Brake", 0.6f, car, -6000);
        // With its object at the origin, this button covers x 560 to 640 and y 20 to 140 from the
        // bottom. A hold at (600, 400) from the top lands at y = 480 − 400 = 80, which is on the
        // button.
        var button = Gui("Nitro", 560, 20, 80, 120).gameObject;
        button.tag = "nitro";
        Sound(button, "boost");
        var boost = Add<nitro>(button);
        boost.car = car;
        boost.Wells = new[] { car };
        boost.BoostForce = 2;
        boost.nscal = Gui("Fuel", 650, 150, 16, 0);

        // The ground has two pieces, x −100 to 800 and 900 to 1200. Between 800 and 900 the car is
        // off the ground.
        Box("Ground", 350, -0.5f, 900, 1, false);
        Box("Ground", 1050, -0.5f, 300, 1, false);
        Add<DieZone>(Box("Kill zone", -60, 0, 4, 10, true)).Splash = Prefab("Splash");
        var start = Box("Start line", 10, 0, 1, 10, true);
        Sound(start, "start");
        Add<Start>(start);
        var spinning = Box("Star", 30, 0.7f, 1, 1, true);
        Add<star>(spinning);
        Add<rotation>(spinning).y = 5;
        Add<nitroUp>(Box("Nitro pickup", 50, 0.7f, 1, 1, true));
        var obstacle = Box("Obstacle", 400, 0.5f, 12, 1, false);
        obstacle.AddComponent<Renderer>();
        Add<colorc>(obstacle);
        Add<gravit>(Box("Gravity zone", 850, 0, 20, 10, true)).grav = new Vector3(0, -20, 0);
        var finish = Box("Finish", 1000, 0, 1, 10, true);
        Sound(finish, "finish");
        Add<win>(finish);
        Add<Finish>(finish);
    }

    static void Fader(int levelIndex)
    {
        var fader = Add<ScreenFader>(Gui("Fader", 0, 0, 800, 480).gameObject);
        fader.images = Textures("image").Take(2).ToArray();
        fader.sec = 0.5f;
        fader.LevelIndex = levelIndex;
    }

    /// <summary>A touch button placed by GUICorrection that pushes the car by speedx.</summary>
    static void Pedal(string name, float xp, GameObject car, float speedx)
    {
        var pedal = Gui(name, 0, 0, 0, 0).gameObject;
        var push = Add<control>(pedal);
        push.car = car;
        push.Wells = new[] { car };
        push.speedx = speedx;
        var place = Add<GUICorrection>(pedal);
        place.xp = xp;
        place.yp = 0.25f;
        place.xs = 1.2f;
        place.ys = 2.5f;
    }

    /// <summary>Adds the script with a placeholder in each of its public texture, clip and style fields.</summary>
    static T Add<T>(GameObject go) where T : Component, new()
    {
        var script = go.AddComponent<T>();
        // GetFields returns only public fields, and the type checks are exact. Private fields,
        // fields of other types and array fields keep whatever the script gave them.
        foreach (var field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(Texture)) field.SetValue(script, new Texture { name = field.Name });
            if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name });
            if (field.FieldType == typeof(GUIStyle)) field.SetValue(script, new GUIStyle());
        }
        return script;
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool trigger)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        var collider = go.AddComponent<Collider>();
        collider.size = new Vector3(width, height, 4);
        collider.isTrigger = trigger;
        return go;
    }

    static GUITexture Gui(string name, float x, float y, float width, float height)
    {
        var gui = new GameObject(name).AddComponent<GUITexture>();
        gui.texture = new Texture { name = name };
        gui.pixelInset = new Rect(x, y, width, height);
        return gui;
    }

    static AudioSource Sound(GameObject go, string clip)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    /// <summary>An object that is instantiated, not part of the scene.</summary>
    static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        // The GameObject constructor always adds the object to the live list. Removing it keeps
        // the object from updating, colliding or being found, while Instantiate can still copy its
        // name and tag.
        Engine.objects.Remove(go);
        return go;
    }

    static Texture[] Textures(string name) => Enumerable.Range(1, 30).Select(i => new Texture { name = name + i }).ToArray();
}
