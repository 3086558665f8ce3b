using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RitualDaggerWhispers;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RitualDaggerWhispers.Tests
{
    public class PluginTests : IDisposable
    {
        private readonly string _home = Path.Combine(Path.GetTempPath(), "rdw-" + Guid.NewGuid().ToString("N"));
        private readonly string _cwd = Directory.GetCurrentDirectory();
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _log = new StringWriter();
        private readonly ItemSlot _tempSlot = new ItemSlot();
        private readonly ItemSlot _backpack = new ItemSlot();
        private readonly ItemSlot _itemSlot = new ItemSlot();
        private RitualDaggerWhispersPlugin _plugin;
        private UI_Notifications _feed;

        public PluginTests()
        {
            Directory.CreateDirectory(_home);
            Directory.SetCurrentDirectory(_home);
            Console.SetOut(_log);
            Engine.Reset();
            Character.localCharacter = new Character { characterName = "Me" };
            Character.AllCharacters = new List<Character> { Character.localCharacter, new Character { characterName = "" } };
            Player.localPlayer = new Player { tempFullSlot = _tempSlot, backpackSlot = _backpack, itemSlots = new[] { new ItemSlot(), _itemSlot } };
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            Directory.SetCurrentDirectory(_cwd);
            Directory.Delete(_home, true);
        }

        private string ConfigPath => Path.Combine(_home, "BepInEx", "config", "local.peak.ritualdaggerwhispers.cfg");

        // Writes the config file as a user would, then loads the plug-in as the loader does, with a feed when asked.
        private void Load(string config = "", bool feed = true)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            File.WriteAllText(ConfigPath, "[Sound]\nVolumeMigratedToSoft = true\n" + config);
            if (feed) _feed = new GameObject("Feed").AddComponent<UI_Notifications>();
            _plugin = new GameObject("Plugin").AddComponent<RitualDaggerWhispersPlugin>();
        }

        private static void Give(ItemSlot slot, string name = "RitualDagger") => slot.prefab = new GameObject(name).AddComponent<Item>();

        private static void Run(float seconds, float step = 0.05f)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Engine.Step(step);
        }

        private List<AudioSource.Play> Played => _plugin.gameObject.GetComponent<AudioSource>().Played;

        private static GUI.Draw Text => GUI.Drawn.LastOrDefault(d => d.text != null);

        // Runs with the dagger and returns each whisper with the time it came.
        private List<(float time, string text)> Whispers(float seconds, float step = 0.05f)
        {
            List<(float, string)> seen = new List<(float, string)>();
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
            {
                int before = _feed.notifications.Count;
                Engine.Step(step);
                if (_feed.notifications.Count > before) seen.Add((Time.time, _feed.notifications.Last()));
            }
            return seen;
        }

        // The name a regular line filled in for "{0}", or null for a line without it; fails on a line of no pool.
        private static string FilledName(string text)
        {
            if (text.EndsWith("...")) text = text.Substring(0, text.Length - 3);
            if (WhisperLines.EnLines.Contains(text) && !text.Contains("{0}")) return null;
            foreach (string line in WhisperLines.EnLines.Where(l => l.Contains("{0}")))
            {
                string[] parts = line.Split("{0}");
                if (text.StartsWith(parts[0]) && text.EndsWith(parts[^1])) return text.Substring(parts[0].Length, text.Length - parts[0].Length - parts[^1].Length);
            }
            throw new Xunit.Sdk.XunitException("Not a regular whisper: " + text);
        }

        [Fact]
        public void FirstLoadWritesTheTenSettingsAtTheirDefaultsAndLogs()
        {
            new GameObject("Plugin").AddComponent<RitualDaggerWhispersPlugin>();

            string cfg = File.ReadAllText(ConfigPath);
            foreach (string line in new[] { "[General]", "Enabled = True", "[Whispers]", "IntervalSeconds = 14", "FirstWhisperDelaySeconds = 5",
                "UseGameNotifications = True", "UseOverlay = True", "NameAllies = True", "[Sound]", "Volume = 0.22",
                "VolumeMigratedToSoft = True", "[Overlay]", "FontStyle = Ancient", "# Whisper volume (0-1)." })
                Assert.Contains(line, cfg);
            Assert.Equal(2, cfg.Split("Enabled = True").Length - 1);
            Assert.Contains("Ritual Dagger Whispers v1.3.0 loaded.", _log.ToString());
        }
    }
}
