// Stand-in for the game's own types that the plug-in reads: the local player's slots, the characters and the notification feed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Player
{
    public static Player localPlayer;

    public ItemSlot tempFullSlot;
    public ItemSlot backpackSlot;
    public ItemSlot[] itemSlots;
}

public class ItemSlot
{
    public Item prefab;

    public bool IsEmpty() => prefab == null;

    public string GetPrefabName() => prefab.gameObject.name;
}

/// <summary>
/// An item lives on a GameObject named after its prefab.
/// </summary>
public class Item : MonoBehaviour
{
}

public class Character
{
    public static Character localCharacter;
    public static List<Character> AllCharacters = new List<Character>();

    public string characterName;
}

public class UI_Notifications : MonoBehaviour
{
    public readonly List<string> notifications = new List<string>();

    public void AddNotification(string text)
    {
        notifications.Add(text);
        Console.WriteLine("[Notification] " + text);
    }
}
