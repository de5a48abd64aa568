using System;
using System.Globalization;
using UnityEngine;

// The start: does the engine's part. It builds the scenes, loads the menu and reads one command a
// line (tap, hold, tilt, press, release, wait, show) until the game quits or the input ends.
Scenes.Register();
Engine.Load(0);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    switch (words.Length == 0 ? "" : words[0])
    {
        case "tap": Input.Tap(Number(1), Number(2)); break;
        case "hold": Input.Hold(Number(1), Number(2)); break;
        case "tilt": Input.acceleration.y = Number(1); break;
        case "press": Input.Press(words[1]); break;
        case "release": Input.Release(); break;
        case "wait":
            for (int i = 0; i < Math.Round(Number(1) * Engine.framesPerSecond) && !Engine.quit; i++) Engine.Frame();
            break;
        case "show": Show(); break;
        case "": break;
        default: Console.WriteLine("unknown command " + words[0]); break;
    }
}

static void Show()
{
    Console.WriteLine($"scene {Application.loadedLevel} {Engine.scenes[Application.loadedLevel].name}");
    foreach (var drawn in GUI.drawn) Console.WriteLine("  " + drawn);
    foreach (var go in Engine.objects)
    {
        var gui = go.GetComponent<GUITexture>();
        var renderer = go.GetComponent<Renderer>();
        Console.WriteLine($"  {go.name} at {go.transform.position}"
            + (gui == null ? "" : $", GUITexture {gui.texture?.name} {gui.GetScreenRect()} {gui.color}")
            + (renderer == null ? "" : $", {(renderer.enabled ? "shown" : "hidden")} {renderer.material.color}"));
    }
}
