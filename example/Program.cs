// Starts the game with the engine stand-in playing the engine's part: it builds the loading scene,
// builds the main menu when the loading screen opens it, runs frames, and presses and releases the
// Sound button and then Play, printing what a player would see and hear.
using System;
using EngineHost;
using UnityEngine;

Host.Reset();
Host.BuildOrder.AddRange(new[] { "Loading", "MainMenuScene", "TigerSelection" });
Host.Scenes["Loading"] = () => Host.Add<LoadingScript>(Host.Make("Loading"));
Host.Scenes["MainMenuScene"] = () =>
{
    Host.Add<AudioListenerScript>(Host.Make("HudCamera"), audio =>
    {
        audio.bgMusic = AudioClip.Create("music", 44100 * 60, 2, 44100, false);
        audio.buttonClick = AudioClip.Create("click", 4410, 2, 44100, false);
    });
    GameObject Button(string name)
    {
        GameObject button = Host.Make(name);
        Host.Add<DialogButton>(button);
        return button;
    }
    GameObject sound = Button("Sound");
    Host.Add<SpriteRenderer>(sound);
    Host.Add<MainMenuScene>(Host.Make("MainMenu"), menu =>
    {
        menu.play = Button("Play");
        menu.sound = sound;
        menu.rateus = Button("RateUs");
        menu.moreapp = Button("MoreApps");
        menu.fbLike = Button("FbLike");
    });
};

void Press(string name)
{
    GameObject button = GameObject.Find(name);
    Host.Press(button);
    Host.Frame();
    Host.Release(button);
    Host.Frame();
}

void Report()
{
    Console.WriteLine("  played: " + string.Join(", ", Host.Played));
    Host.Played.Clear();
}

Host.LoadLevel("Loading");
Console.WriteLine(Application.loadedLevelName + " loaded");
Host.RunFor(2f);
Console.WriteLine(Application.loadedLevelName + " loaded");
Host.Frame();
Report();

Press("Sound");
Console.WriteLine("sound " + (StaticVariables.soundsEnabled ? "on" : "off") + ", icon \"" + GameObject.Find("Sound").GetComponent<SpriteRenderer>().sprite.name + "\"");
Report();
Press("Sound");
Console.WriteLine("sound " + (StaticVariables.soundsEnabled ? "on" : "off") + ", icon \"" + GameObject.Find("Sound").GetComponent<SpriteRenderer>().sprite.name + "\"");
Report();

Press("Play");
Console.WriteLine(Application.loadedLevelName + " loaded");
