// The host's part: loads the plug-in as the loader does, plays the game's side and runs the engine's frames.
// dotnet run --project example -- [seconds] [item name] [teammate name...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using BepInEx;
using RitualDaggerWhispers;
using UnityEngine;

float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 120f;
string itemName = args.Length > 1 ? args[1] : "RitualDagger";
Console.SetOut(new GameTimeWriter(Console.Out));

// The loader: every class of the plug-in's assembly that carries BepInPlugin goes on a GameObject.
foreach (Type type in typeof(RitualDaggerWhispersPlugin).Assembly.GetTypes().Where(t => t.GetCustomAttribute<BepInPlugin>() != null))
    new GameObject(type.Name).AddComponent(type);

// The game: the local player and character, one character for each teammate, the notification feed, the item.
Character.localCharacter = new Character { characterName = "You" };
Character.AllCharacters = new List<Character> { Character.localCharacter };
foreach (string teammate in args.Skip(2)) Character.AllCharacters.Add(new Character { characterName = teammate });
new GameObject("UI_Notifications").AddComponent<UI_Notifications>();
ItemSlot slot = new ItemSlot { prefab = new GameObject(itemName).AddComponent<Item>() };
Player.localPlayer = new Player { itemSlots = new[] { slot } };

// The engine: frames of 1/60 s of game time; the item is taken out of its slot after the given seconds.
string overlay = "";
RunFrames(seconds);
Console.WriteLine($"[Game] {itemName} taken out of the slot");
slot.prefab = null;
RunFrames(1f);

void RunFrames(float duration)
{
    for (int i = Mathf.RoundToInt(duration * 60f); i > 0; i--)
    {
        Engine.Step(1f / 60f);
        string text = GUI.Drawn.LastOrDefault(d => d.text != null)?.text ?? "";
        if (text != overlay) Console.WriteLine(text == "" ? "[Overlay] hidden" : "[Overlay] " + text);
        overlay = text;
    }
}

/// <summary>
/// Puts the game time in front of every line printed.
/// </summary>
class GameTimeWriter(TextWriter inner) : TextWriter
{
    public override Encoding Encoding => inner.Encoding;

    public override void WriteLine(string value) => inner.WriteLine($"{Time.time,6:F1} s  {value}");
}
