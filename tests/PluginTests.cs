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
        /// <summary>
        /// A fresh folder per test keeps one test's config file from being read by the next;
        /// Dispose deletes it with everything inside.
        /// </summary>
        private readonly string _home = Path.Combine(Path.GetTempPath(), "rdw-" + Guid.NewGuid().ToString("N"));
        private readonly string _cwd = Directory.GetCurrentDirectory();
        /// <summary>
        /// Console.SetOut affects the whole process, so the original writer is kept here and put
        /// back in Dispose.
        /// </summary>
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _log = new StringWriter();
        private readonly ItemSlot _tempSlot = new ItemSlot();
        private readonly ItemSlot _backpack = new ItemSlot();
        /// <summary>
        /// Being second in itemSlots, a dagger here is found only if the item slots past the first
        /// are searched too.
        /// </summary>
        private readonly ItemSlot _itemSlot = new ItemSlot();
        private RitualDaggerWhispersPlugin _plugin;
        private UI_Notifications _feed;

        public PluginTests()
        {
            Directory.CreateDirectory(_home);
            // BaseUnityPlugin builds its config path from the current directory, so this is what
            // places the config file at ConfigPath under _home.
            Directory.SetCurrentDirectory(_home);
            Console.SetOut(_log);
            // Components, time and draws are static, so without this reset components from an
            // earlier test would still receive Update and OnGUI.
            Engine.Reset();
            Character.localCharacter = new Character { characterName = "Me" };
            // Besides the local "Me", the list holds a character with an empty name; the naming
            // tests expect neither of them to be filled into a whisper.
            Character.AllCharacters = new List<Character> { Character.localCharacter, new Character { characterName = "" } };
            Player.localPlayer = new Player { tempFullSlot = _tempSlot, backpackSlot = _backpack, itemSlots = new[] { new ItemSlot(), _itemSlot } };
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            Directory.SetCurrentDirectory(_cwd);
            // The directory is restored first because Windows will not delete a folder that is a
            // process's current directory.
            Directory.Delete(_home, true);
        }

        /// <summary>
        /// The file name must match the GUID in the plug-in's BepInPlugin attribute, since the base
        /// class names the file after it.
        /// </summary>
        private string ConfigPath => Path.Combine(_home, "BepInEx", "config", "local.peak.ritualdaggerwhispers.cfg");

        // Writes the config file as a user would, then loads the plug-in as the loader does, with a feed when asked.
        private void Load(string config = "", bool feed = true)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            // The migration flag is preset so a Volume given by the test is kept rather than reset
            // to 0.22; text that opens no section of its own falls under [Sound], so "Volume =
            // 0.5\n" or "Enabled = false\n" set sound keys.
            File.WriteAllText(ConfigPath, "[Sound]\nVolumeMigratedToSoft = true\n" + config);
            // The feed is added before the plug-in, so it is already live when the plug-in's Awake
            // runs.
            if (feed) _feed = new GameObject("Feed").AddComponent<UI_Notifications>();
            _plugin = new GameObject("Plugin").AddComponent<RitualDaggerWhispersPlugin>();
        }

        /// <summary>
        /// The item's name is its GameObject's name; a test drops the item by setting prefab back
        /// to null.
        /// </summary>
        private static void Give(ItemSlot slot, string name = "RitualDagger") => slot.prefab = new GameObject(name).AddComponent<Item>();

        private static void Run(float seconds, float step = 0.05f)
        {
            // Rounding rather than truncating the frame count matters: 5.1 / 0.05 comes out near
            // 101.99999 in float, which a plain cast would turn into 101 frames instead of 102.
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Engine.Step(step);
        }

        /// <summary>
        /// Throws when the plug-in added no AudioSource, which is why the sound-off test calls
        /// GetComponent itself.
        /// </summary>
        private List<AudioSource.Play> Played => _plugin.gameObject.GetComponent<AudioSource>().Played;

        /// <summary>
        /// GUI.Drawn is cleared every step, so this is the front label of the latest frame only, or
        /// null when the overlay drew no text on it.
        /// </summary>
        private static GUI.Draw Text => GUI.Drawn.LastOrDefault(d => d.text != null);

        // Runs with the dagger and returns each whisper with the time it came.
        private List<(float time, string text)> Whispers(float seconds, float step = 0.05f)
        {
            List<(float, string)> seen = new List<(float, string)>();
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
            {
                // Only the last new notification of a frame is recorded, and it is stamped with
                // Time.time after the step, so the first frame reports 0.05.
                int before = _feed.notifications.Count;
                Engine.Step(step);
                if (_feed.notifications.Count > before) seen.Add((Time.time, _feed.notifications.Last()));
            }
            return seen;
        }

        // The name a regular line filled in for "{0}", or null for a line without it; fails on a line of no pool.
        private static string FilledName(string text)
        {
            // Whispers more than 90 s after the pickup end with "..." (see the timing test), so it
            // is cut off before matching.
            if (text.EndsWith("...")) text = text.Substring(0, text.Length - 3);
            if (WhisperLines.EnLines.Contains(text) && !text.Contains("{0}")) return null;
            foreach (string line in WhisperLines.EnLines.Where(l => l.Contains("{0}")))
            {
                // For a template "A {0} B" the parts are "A " and " B", so "A Ana B" yields "Ana";
                // the first template whose prefix and suffix both match wins.
                string[] parts = line.Split("{0}");
                if (text.StartsWith(parts[0]) && text.EndsWith(parts[^1])) return text.Substring(parts[0].Length, text.Length - parts[0].Length - parts[^1].Length);
            }
            throw new Xunit.Sdk.XunitException("Not a regular whisper: " + text);
        }

        [Fact]
        public void FirstLoadWritesTheTenSettingsAtTheirDefaultsAndLogs()
        {
            // No config file exists yet and no feed is added, so every setting takes its default
            // and Save writes them all.
            new GameObject("Plugin").AddComponent<RitualDaggerWhispersPlugin>();

            string cfg = File.ReadAllText(ConfigPath);
            foreach (string line in new[] { "[General]", "Enabled = True", "[Whispers]", "IntervalSeconds = 14", "FirstWhisperDelaySeconds = 5",
                "UseGameNotifications = True", "UseOverlay = True", "NameAllies = True", "[Sound]", "Volume = 0.22",
                "VolumeMigratedToSoft = True", "[Overlay]", "FontStyle = Ancient", "# Whisper volume (0-1)." })
                Assert.Contains(line, cfg);
            // "Enabled = True" appears twice because [Sound] has an Enabled key of its own besides
            // the master switch in [General].
            Assert.Equal(2, cfg.Split("Enabled = True").Length - 1);
            Assert.Contains("Ritual Dagger Whispers v1.3.0 loaded.", _log.ToString());
        }

        [Fact]
        public void VolumeIsMigratedOnceThenTheUsersValueIsKept()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            // A Volume with no migration flag is an old setting: the plug-in must replace 0.8 with
            // 0.22 and set the flag.
            File.WriteAllText(ConfigPath, "[Sound]\nVolume = 0.8\n");
            new GameObject("Plugin").AddComponent<RitualDaggerWhispersPlugin>();
            string cfg = File.ReadAllText(ConfigPath);
            Assert.Contains("Volume = 0.22", cfg);
            Assert.Contains("VolumeMigratedToSoft = True", cfg);

            Engine.Reset();
            // This time Load writes the flag, so the user's 0.5 must survive; no feed is needed
            // for checking sound.
            Load("Volume = 0.5\n", false);
            Give(_backpack);
            Run(0.05f);
            Assert.Equal(0.5f, Played.Single().volume);
        }

        [Fact]
        public void PickupShowsOnePickupLineAndNothingElseOnThatFrame()
        {
            // A delay of 0 is raised to 2 s, so the first frame may hold the pickup line only.
            Load("[Whispers]\nFirstWhisperDelaySeconds = 0\n");
            Give(_backpack);
            Run(0.05f);

            Assert.Contains(_feed.notifications.Single(), WhisperLines.EnPickup);
            Assert.Equal("« " + _feed.notifications[0] + " »", Text.text);
            Assert.Single(Played);
        }

        [Fact]
        public void WhispersComeAfterTheDelayThenEachIntervalAndNameOnlyTeammates()
        {
            Character.AllCharacters.Add(new Character { characterName = "Ana" });
            Character.AllCharacters.Add(new Character { characterName = "Bo" });
            Load("[Whispers]\nFirstWhisperDelaySeconds = 3\nIntervalSeconds = 2.5\n");
            Give(_itemSlot);
            // 500 s at 0.05 s per frame is 10,000 frames, enough to pass the 90 s mark many times
            // over.
            List<(float time, string text)> seen = Whispers(500f);

            float pickup = seen[0].time;
            // The upper bound allows one 0.05 s frame of lateness plus float drift from summing
            // steps.
            Assert.InRange(seen[1].time - pickup, 3f, 3.06f);
            for (int i = 2; i < seen.Count; i++) Assert.InRange(seen[i].time - seen[i - 1].time, 2.5f, 2.56f);
            List<string> names = seen.Skip(1).Select(s => FilledName(s.text)).Where(n => n != null).ToList();
            Assert.NotEmpty(names);
            Assert.All(names, n => Assert.Contains(n, new[] { "Ana", "Bo" }));
            // Skip(1) leaves out the pickup line; each later whisper must end with "..." exactly
            // when it comes more than 90 s after pickup.
            Assert.All(seen.Skip(1), s => Assert.Equal(s.time - pickup > 90f, s.text.EndsWith("...")));
        }

        [Fact]
        public void DropHidesTheOverlayAtOnceAndThePickupLineAndCountStartAgain()
        {
            Load();
            Give(_backpack);
            // With the default 5 s delay and 14 s interval, whispers come at 5, 19, ... 89 and 103
            // s after pickup, so 104 s reaches the first one past 90 s.
            Run(104f);
            Assert.EndsWith("...", _feed.notifications.Last());
            _backpack.prefab = null;
            Run(0.05f);
            Assert.Null(Text);

            int before = _feed.notifications.Count;
            Give(_backpack);
            // 5.1 s covers the pickup frame and the first whisper 5 s later; that whisper lacking
            // "..." shows the 90 s count restarted.
            Run(5.1f);
            Assert.Contains(_feed.notifications[before], WhisperLines.EnPickup);
            Assert.DoesNotContain("...", _feed.notifications[before + 1]);
        }

        [Fact]
        public void MasterSwitchOffShowsAndPlaysNothing()
        {
            Load("[General]\nEnabled = false\n");
            Give(_backpack);
            Run(20f);

            Assert.Empty(_feed.notifications);
            Assert.Empty(GUI.Drawn);
            Assert.Empty(Played);
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void WithoutTheFeedTheOverlayAndSoundStillCome(bool useNotifications, bool feed)
        {
            // One case turns game notifications off with a feed present, the other leaves them on
            // but adds no feed.
            Load("[Whispers]\nUseGameNotifications = " + useNotifications + "\n", feed);
            Give(_backpack);
            Run(0.05f);

            if (feed) Assert.Empty(_feed.notifications);
            Assert.NotNull(Text);
            Assert.Single(Played);
        }

        [Fact]
        public void OverlayDrawsGoldOverAShadowAndFadesInTheLastSecondAndAHalf()
        {
            // A 10 s delay keeps any whisper from replacing the pickup line while its fade is
            // measured.
            Load("[Whispers]\nFirstWhisperDelaySeconds = 10\n");
            Give(_backpack);
            Run(0.05f);
            // The shadow is drawn before the gold front text, offset by 1 and 2 pixels.
            GUI.Draw shadow = GUI.Drawn.First(d => d.text != null);
            Assert.Equal(0.95f, Text.color.a, 3);
            Assert.Equal(0.94f, Text.textColor.r);
            // Centred on the stub's 1920-pixel screen: (1920 − 820) / 2 = 550; the bottom edge at
            // 1005 sits 75 pixels above the 1080-pixel bottom.
            Assert.Equal(new Rect(550f, 905f, 820f, 100f), Text.position);
            Assert.Equal(new Rect(551f, 907f, 820f, 100f), shadow.position);
            Assert.Equal(2, GUI.Drawn.Count(d => d.texture != null && d.position.height == 1f));
            Assert.Equal("Old English Text MT", Text.font.name);

            // Shown at 0.05 s, the line is 5.25 s old at 5.3 s; alpha at half of 0.95 means it is
            // halfway through its 1.5 s fade, so it shows for 6 s and is gone by 6.05 s after the
            // next run.
            Run(5.25f);
            Assert.Equal(0.475f, Text.color.a, 2);
            Run(0.8f);
            Assert.Null(Text);
        }

        [Theory]
        [InlineData("[Whispers]\nUseOverlay = false\n", null)]
        [InlineData("[Overlay]\nFontStyle = serif\n", "Georgia")]
        [InlineData("[Overlay]\nFontStyle = Default\n", "Arial")]
        public void OverlaySettingsPickTheFontOrTurnItOff(string config, string font)
        {
            Load(config);
            Give(_backpack);
            Run(0.05f);

            // The null-conditional yields null when the overlay is off and drew no label.
            Assert.Equal(font, Text?.font.name);
        }

        [Fact]
        public void SoundIsAMonoClipPeakingAt08PlayedAtTheVolumeWithAVariedPitch()
        {
            // 1.7 is out of range; the plug-in must play at 1.
            Load("Volume = 1.7\n");
            Give(_backpack);
            // 60 s brings the pickup sound and whispers at 5, 19, 33 and 47 s, enough plays to see
            // the pitch vary.
            Run(60f);

            AudioClip clip = Played[0].clip;
            // 33075 samples at 22050 Hz is a 1.5 s mono clip.
            Assert.Equal((33075, 22050, 1), (clip.samples, clip.frequency, clip.channels));
            float[] data = new float[clip.samples];
            clip.GetData(data, 0);
            Assert.Equal(0.8f, data.Max(Math.Abs), 4);
            Assert.All(Played, p => Assert.Equal(1f, p.volume));
            Assert.All(Played, p => Assert.InRange(p.pitch, 0.9f, 1.1f));
            Assert.True(Played.Select(p => p.pitch).Distinct().Count() > 1);
        }

        [Fact]
        public void SoundOffAtLoadMakesNoSource()
        {
            // Without a section header this lands under [Sound], turning only sound off, so the
            // feed still gets the pickup line.
            Load("Enabled = false\n");
            Give(_backpack);
            Run(0.05f);

            Assert.Null(_plugin.gameObject.GetComponent<AudioSource>());
            Assert.Single(_feed.notifications);
        }

        [Fact]
        public void DelaysUnderTwoSecondsAreRaisedToTwo()
        {
            Load("[Whispers]\nFirstWhisperDelaySeconds = 0\nIntervalSeconds = -5\n");
            Give(_backpack);
            List<(float time, string text)> seen = Whispers(6.1f);

            // Both delays are raised to 2 s: pickup at 0.05, then 2.05, 4.05 and 6.05; rounding to
            // two places removes drift from summed float steps.
            Assert.Equal(new[] { 0.05f, 2.05f, 4.05f, 6.05f }, seen.Select(s => (float)Math.Round(s.time, 2)));
        }

        [Theory]
        [InlineData(false, "Ana")]
        [InlineData(true, "")]
        public void SomeoneFillsInWhenNamingIsOffOrNoTeammateHasAName(bool nameAllies, string teammate)
        {
            // In the first case a named teammate exists but naming is off; in the second naming is
            // on but every other character's name is empty.
            Character.AllCharacters.Add(new Character { characterName = teammate });
            Load("[Whispers]\nIntervalSeconds = 2\nNameAllies = " + nameAllies + "\n");
            Give(_backpack);

            // A 0.5 s step keeps 500 s to 1,000 frames while still giving hundreds of whispers, so
            // a line with "{0}" surely appears.
            Assert.Contains("someone", Whispers(500f, 0.5f).Skip(1).Select(s => FilledName(s.text)));
        }

        [Theory]
        [InlineData("temp", "ritualDAGGER", true)]
        [InlineData("item", "Old_Dagger", true)]
        [InlineData("item", "Rope", false)]
        public void AnyDaggerInTheTemporaryOrAnItemSlotStartsTheWhispers(string slot, string item, bool starts)
        {
            Load();
            Give(slot == "temp" ? _tempSlot : _itemSlot, item);
            Run(10f);

            // Two notifications means the pickup line plus the first whisper at 5 s; the cases
            // expect a name containing "dagger" in any letter case to count, and none for Rope.
            Assert.Equal(starts ? 2 : 0, _feed.notifications.Count);
        }
    }
}
