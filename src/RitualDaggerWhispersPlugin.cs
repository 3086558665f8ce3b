/*
 * A BepInEx plugin that watches the local player's inventory for an item whose prefab name
 * contains "dagger" and, while it is carried, shows a random whisper line at intervals and plays a
 * generated whisper sound. Awake binds the config, runs a one-time volume reset and builds the
 * audio clip and source. Update detects the frame the item appears, shows a pickup line and
 * schedules the next whisper. After that it shows a line from the main pool whenever the schedule
 * elapses, putting a teammate's name in place of "{0}". Update and ShowWhisper share state with
 * OnGUI only through _currentWhisper and _overlayUntil, which OnGUI reads every GUI pass to draw
 * the fading overlay.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace RitualDaggerWhispers
{
    /// <summary>
    /// Unity calls Awake, Update and OnGUI on the plugin's GameObject, so all state lives in
    /// instance fields except the static logger.
    /// </summary>
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class RitualDaggerWhispersPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// BepInEx uses the GUID to identify the plugin and to name its config file, so changing it
        /// leaves existing settings behind.
        /// </summary>
        public const string PluginGuid = "local.peak.ritualdaggerwhispers";
        public const string PluginName = "Ritual Dagger Whispers";
        public const string PluginVersion = "1.3.0";

        /// <summary>
        /// Static so other code can log through it; it stays null until Awake assigns it.
        /// </summary>
        internal static ManualLogSource Log;

        private ConfigEntry<bool> _enabled;
        private ConfigEntry<float> _interval;
        private ConfigEntry<float> _firstDelay;
        private ConfigEntry<bool> _useNotifications;
        private ConfigEntry<bool> _useOverlay;
        private ConfigEntry<bool> _nameAllies;
        private ConfigEntry<bool> _soundEnabled;
        private ConfigEntry<float> _soundVolume;
        /// <summary>
        /// Persisted flag that makes the volume reset in Awake run only once per config file.
        /// </summary>
        private ConfigEntry<bool> _volumeMigrated;
        private ConfigEntry<string> _fontStyle;

        /// <summary>
        /// Holds the previous frame's carrying state, so Update can tell the pickup frame apart
        /// from later frames.
        /// </summary>
        private bool _hasDagger;
        /// <summary>
        /// Seconds carried since pickup, accumulated from Time.deltaTime and reset to zero on
        /// pickup and on loss.
        /// </summary>
        private float _timeWithDagger;
        /// <summary>
        /// Absolute Time.time at which the next whisper is due.
        /// </summary>
        private float _nextWhisper;
        private string _currentWhisper = "";
        /// <summary>
        /// Absolute Time.time at which the overlay text expires; OnGUI fades the text against it.
        /// </summary>
        private float _overlayUntil;
        /// <summary>
        /// Built lazily inside OnGUI, because GUI.skin can only be used during a GUI pass.
        /// </summary>
        private GUIStyle _overlayStyle;
        private AudioSource _whisperSource;
        private AudioClip _whisperClip;
        private Texture2D _lineTexture;

        /// <summary>
        /// One unseeded generator shared by line choice, ally choice and sound pitch.
        /// </summary>
        private readonly System.Random _rng = new System.Random();

        private void Awake()
        {
            Log = Logger;

            _enabled = Config.Bind("General", "Enabled", true, "Enable the whispers.");
            _interval = Config.Bind("Whispers", "IntervalSeconds", 14f, "Seconds between whispers while the dagger is carried.");
            _firstDelay = Config.Bind("Whispers", "FirstWhisperDelaySeconds", 5f, "Seconds before the first whisper after picking the dagger up.");
            _useNotifications = Config.Bind("Whispers", "UseGameNotifications", true, "Show whispers in the game's notification feed.");
            _useOverlay = Config.Bind("Whispers", "UseOverlay", true, "Show whispers as fading text near the bottom of the screen.");
            _nameAllies = Config.Bind("Whispers", "NameAllies", true, "Some whispers mention a real teammate by name.");

            _soundEnabled = Config.Bind("Sound", "Enabled", true, "Play a quiet whisper sound for the local player.");
            _soundVolume = Config.Bind("Sound", "Volume", 0.22f, "Whisper volume (0-1).");
            _fontStyle = Config.Bind("Overlay", "FontStyle", "Ancient", "Overlay font: Ancient, Serif or Default.");

            _volumeMigrated = Config.Bind("Sound", "VolumeMigratedToSoft", false, "One-time migration flag. Do not change manually.");
            // The flag defaults to false, so on the first run with it the volume is overwritten
            // with 0.22 even if the user had set another value. The flag is then set and the file
            // saved so this happens only once.
            if (!_volumeMigrated.Value)
            {
                _soundVolume.Value = 0.22f;
                _volumeMigrated.Value = true;
                Config.Save();
            }

            // The sound is set up only here, so turning Sound.Enabled on later at runtime creates
            // no source, and PlayWhisperSound returns early.
            SetupWhisperSound();
            Log.LogInfo($"{PluginName} v{PluginVersion} loaded.");
        }

        private void Update()
        {
            // OnGUI does not check this flag, so a whisper already on screen stays visible until
            // _overlayUntil passes.
            if (!_enabled.Value) return;

            bool has = HasRitualDagger();
            if (!has)
            {
                // Logs only on the transition from carrying to not carrying, not on every frame
                // without the item.
                if (_hasDagger) Log.LogDebug("Dagger no longer in inventory; whispers stop.");
                _hasDagger = false;
                _timeWithDagger = 0f;
                _currentWhisper = "";
                _overlayUntil = 0f;
                return;
            }

            // Pickup edge. The first scheduled whisper is at least 2 seconds away; for example,
            // FirstWhisperDelaySeconds of 0 gives 2 s and the default 5 gives 5 s.
            if (!_hasDagger)
            {
                _hasDagger = true;
                _timeWithDagger = 0f;
                ShowWhisper(Pick(WhisperLines.EnPickup), 6f);
                _nextWhisper = Time.time + Mathf.Max(2f, _firstDelay.Value);
                return;
            }

            // The pickup frame returns early and adds nothing, so carried time starts counting on
            // the frame after pickup.
            _timeWithDagger += Time.deltaTime;
            if (Time.time < _nextWhisper) return;

            // The next time is measured from the current frame, not from the previous target, so a
            // late frame pushes later whispers back. The interval is floored at 2 s; the default
            // is one whisper every 14 s.
            _nextWhisper = Time.time + Mathf.Max(2f, _interval.Value);
            // Lines without "{0}" are unchanged, but PickAllyName still runs and draws from the
            // shared generator.
            string text = Pick(WhisperLines.EnLines).Replace("{0}", PickAllyName());
            // After more than 90 seconds of carrying, each whisper gets a trailing ellipsis.
            if (_timeWithDagger > 90f) text += "...";
            ShowWhisper(text, 6f);
        }

        /// <summary>
        /// Checks the temporary slot, then the backpack slot, then each item slot, and returns true
        /// on the first match. A missing local player or a null slot array counts as not carrying.
        /// </summary>
        private static bool HasRitualDagger()
        {
            Player p = Player.localPlayer;
            if (p == null) return false;
            if (IsDaggerSlot(p.tempFullSlot)) return true;
            if (IsDaggerSlot(p.backpackSlot)) return true;
            ItemSlot[] slots = p.itemSlots;
            if (slots == null) return false;
            for (int i = 0; i < slots.Length; i++)
                if (IsDaggerSlot(slots[i])) return true;
            return false;
        }

        /// <summary>
        /// Each game call is wrapped in try. An exception from IsEmpty counts as an empty slot, and
        /// a failed or empty GetPrefabName falls back to the prefab GameObject's name. The match
        /// ignores case, and any name containing "dagger" satisfies the second test, so
        /// "ritualdagger" matches through either.
        /// </summary>
        private static bool IsDaggerSlot(ItemSlot slot)
        {
            if (slot == null) return false;
            try { if (slot.IsEmpty()) return false; } catch { return false; }
            string name = null;
            try { name = slot.GetPrefabName(); } catch { }
            if (string.IsNullOrEmpty(name))
            {
                Item item = slot.prefab;
                if (item != null && item.gameObject != null) name = item.gameObject.name;
            }
            if (string.IsNullOrEmpty(name)) return false;
            return name.IndexOf("ritualdagger", StringComparison.OrdinalIgnoreCase) >= 0 ||
                   name.IndexOf("dagger", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Builds the candidate list on each call, skipping null entries, the local character and
        /// characters without a name, then picks one uniformly. For example, with three characters
        /// including the local one, each of the other two has a 50% chance. The result is "someone"
        /// when naming is off or no one else qualifies, such as in a solo game.
        /// </summary>
        private string PickAllyName()
        {
            if (!_nameAllies.Value) return "someone";
            List<Character> allies = new List<Character>();
            Character self = Character.localCharacter;
            List<Character> all = Character.AllCharacters;
            if (all != null)
            {
                for (int i = 0; i < all.Count; i++)
                {
                    Character c = all[i];
                    if (c == null || c == self) continue;
                    if (string.IsNullOrEmpty(c.characterName)) continue;
                    allies.Add(c);
                }
            }
            if (allies.Count == 0) return "someone";
            return allies[_rng.Next(allies.Count)].characterName;
        }

        /// <summary>
        /// Null or empty text does nothing at all, so an empty pool shows and plays nothing. The
        /// overlay state is set even when the overlay is off, and the sound plays before the
        /// notification attempt.
        /// </summary>
        private void ShowWhisper(string text, float overlaySeconds)
        {
            if (string.IsNullOrEmpty(text)) return;
            _currentWhisper = text;
            _overlayUntil = Time.time + overlaySeconds;
            PlayWhisperSound();
            if (!_useNotifications.Value) return;
            try
            {
                // The notification component is searched for in the scene on each whisper, not
                // cached. Any failure is logged at debug level and swallowed, so the overlay still
                // shows.
                UI_Notifications n = UnityEngine.Object.FindAnyObjectByType<UI_Notifications>();
                if (n != null) n.AddNotification(text);
                else Log.LogDebug("UI_Notifications not found - overlay only.");
            }
            catch (Exception e) { Log.LogDebug("Could not show game notification: " + e.Message); }
        }

        /// <summary>
        /// Uniform pick. A null or empty array returns "", which ShowWhisper ignores.
        /// </summary>
        private string Pick(string[] lines)
        {
            if (lines == null || lines.Length == 0) return "";
            return lines[_rng.Next(lines.Length)];
        }

        /// <summary>
        /// Reuses an AudioSource already on the plugin's GameObject or adds one. spatialBlend 0
        /// makes it non-positional, and source volume 1 lets the per-play volume passed to
        /// PlayOneShot set the loudness. On any exception both the source and the clip are cleared,
        /// so PlayWhisperSound skips playback.
        /// </summary>
        private void SetupWhisperSound()
        {
            if (!_soundEnabled.Value) return;
            try
            {
                _whisperClip = CreateWhisperClip();
                _whisperSource = gameObject.GetComponent<AudioSource>();
                if (_whisperSource == null) _whisperSource = gameObject.AddComponent<AudioSource>();
                _whisperSource.playOnAwake = false;
                _whisperSource.loop = false;
                _whisperSource.spatialBlend = 0f;
                _whisperSource.volume = 1f;
                _whisperSource.pitch = 1f;
            }
            catch (Exception e)
            {
                Log.LogWarning("Could not create whisper sound: " + e.Message);
                _whisperSource = null;
                _whisperClip = null;
            }
        }

        /// <summary>
        /// Synthesises a 1.5 s mono clip at 22050 Hz, which is 33075 samples, with an echo delay of
        /// 0.11 s (roughly 2425 samples).
        /// </summary>
        private static AudioClip CreateWhisperClip()
        {
            int sampleRate = 22050;
            int sampleCount = Mathf.FloorToInt(sampleRate * 1.5f);
            int delay = Mathf.RoundToInt(sampleRate * 0.11f);
            float[] data = new float[sampleCount];
            // A fixed seed makes the noise, and so the clip, identical on every run.
            System.Random random = new System.Random(2026);
            float firstStage = 0f, secondStage = 0f;
            for (int i = 0; i < data.Length; i++)
            {
                float t = i / (float)sampleRate;
                float white = (float)(random.NextDouble() * 2.0 - 1.0);
                // These two lines cascade two one-pole low-pass filters with coefficient 0.07,
                // which soften white noise into a hiss.
                firstStage += 0.07f * (white - firstStage);
                secondStage += 0.07f * (firstStage - secondStage);
                // Amplitude modulation at 3.1 Hz, ranging from 0.25 at the sine's trough up to 1.0
                // at its peak.
                float breath = 0.25f + 0.75f * Mathf.Pow(0.5f + 0.5f * Mathf.Sin(t * Mathf.PI * 2f * 3.1f - 0.7f), 2f);
                // SmoothStep clamps its input, so the envelope rises over the first 0.28 s, stays
                // at 1, and falls over the last 0.5 s (from 1.0 s to 1.5 s).
                float envelope = Mathf.SmoothStep(0f, 1f, t / 0.28f) * Mathf.SmoothStep(0f, 1f, (1.5f - t) / 0.5f);
                // A faint 165 Hz sine under the noise, also shaped by the breath curve.
                float tone = 0.05f * Mathf.Sin(t * Mathf.PI * 2f * 165f) * breath;
                float dry = (secondStage * 2.4f + tone) * breath * envelope;
                // The echo reads samples already written, including earlier echoes, so each repeat
                // echoes again at 0.16 times the level.
                float echo = i >= delay ? data[i - delay] * 0.16f : 0f;
                data[i] = dry + echo;
            }
            float peak = 0f;
            for (int i = 0; i < data.Length; i++) peak = Mathf.Max(peak, Mathf.Abs(data[i]));
            // Normalises the peak to 0.8 and skips near-silent data to avoid dividing by a tiny
            // peak.
            if (peak > 0.0001f)
            {
                float scale = 0.8f / peak;
                for (int i = 0; i < data.Length; i++) data[i] *= scale;
            }
            AudioClip clip = AudioClip.Create("RitualDaggerWhisper", data.Length, 1, sampleRate, false);
            // SetData is looked up by reflection with a (float[], int) signature; if no such
            // method is found, the clip is returned silent without error.
            MethodInfo set = typeof(AudioClip).GetMethod("SetData", new Type[] { typeof(float[]), typeof(int) });
            if (set != null) set.Invoke(clip, new object[] { data, 0 });
            return clip;
        }

        /// <summary>
        /// Plays nothing if sound is off or setup failed.
        /// </summary>
        private void PlayWhisperSound()
        {
            if (!_soundEnabled.Value || _whisperSource == null || _whisperClip == null) return;
            try
            {
                // Random pitch between 0.9 and 1.1 per play, for variety.
                _whisperSource.pitch = 0.9f + ((float)_rng.NextDouble() * 0.2f);
                // The volume is clamped to 0–1; for example, a config value of 1.5 plays at 1.
                _whisperSource.PlayOneShot(_whisperClip, Mathf.Clamp01(_soundVolume.Value));
            }
            catch (Exception e) { Log.LogDebug("Whisper sound failed: " + e.Message); }
        }

        /// <summary>
        /// Draws nothing when the overlay is off, no text is set, or the text has expired.
        /// </summary>
        private void OnGUI()
        {
            if (!_useOverlay.Value) return;
            if (string.IsNullOrEmpty(_currentWhisper)) return;
            float remaining = _overlayUntil - Time.time;
            if (remaining <= 0f) return;

            // The style and its font are built once, so changing FontStyle after the first draw
            // has no effect until reload.
            if (_overlayStyle == null)
            {
                _overlayStyle = new GUIStyle(GUI.skin.label);
                _overlayStyle.font = CreateOverlayFont();
                _overlayStyle.alignment = TextAnchor.MiddleCenter;
                _overlayStyle.fontSize = 22;
                _overlayStyle.fontStyle = FontStyle.Normal;
                _overlayStyle.wordWrap = true;
            }

            // Opacity stays at 0.95 until the last 1.5 s, then falls linearly; for example, 0.75 s
            // remaining gives 0.475. GUI.color multiplies the text and the lines alike, so
            // everything fades together.
            float alpha = Mathf.Clamp01(remaining / 1.5f) * 0.95f;
            Color prev = GUI.color;
            GUI.color = new Color(1f, 1f, 1f, alpha);

            // Width is capped at 820 px and keeps a 20 px margin each side on narrow screens. The
            // box sits 175 px above the bottom and is 100 px tall.
            float width = Mathf.Min(820f, Screen.width - 40f);
            Rect rect = new Rect((Screen.width - width) * 0.5f, Screen.height - 175f, width, 100f);
            string display = "« " + _currentWhisper + " »";
            Texture2D lineTexture = GetLineTexture();
            // Two 1-px rules inset 50 px from each side, one near the top and one near the bottom
            // of the box.
            GUI.DrawTexture(new Rect(rect.x + 50f, rect.y + 8f, rect.width - 100f, 1f), lineTexture);
            GUI.DrawTexture(new Rect(rect.x + 50f, rect.yMax - 10f, rect.width - 100f, 1f), lineTexture);
            // The shared style's colour is changed before each label: dark red for a shadow drawn
            // 1 px right and 2 px down, then gold for the main text drawn on top. Swapping the
            // order would hide the text under its shadow.
            _overlayStyle.normal.textColor = new Color(0.12f, 0.02f, 0.02f, 1f);
            GUI.Label(new Rect(rect.x + 1f, rect.y + 2f, rect.width, rect.height), display, _overlayStyle);
            _overlayStyle.normal.textColor = new Color(0.94f, 0.80f, 0.48f, 1f);
            GUI.Label(rect, display, _overlayStyle);
            // Restores GUI.color so other GUI code is not tinted.
            GUI.color = prev;
        }

        /// <summary>
        /// "Default" in any case returns the skin font, and "Serif" uses the serif list. Any other
        /// value, including "Ancient" or a misspelling, uses the decorative list. Unity builds the
        /// dynamic font from the list, and the skin font is the fallback if that returns null.
        /// </summary>
        private Font CreateOverlayFont()
        {
            string wanted = _fontStyle.Value;
            if (string.Equals(wanted, "Default", StringComparison.OrdinalIgnoreCase)) return GUI.skin.label.font;
            string[] names;
            if (string.Equals(wanted, "Serif", StringComparison.OrdinalIgnoreCase))
            {
                names = new string[] { "Georgia", "Palatino Linotype", "Book Antiqua", "Times New Roman" };
            }
            else
            {
                names = new string[] { "Old English Text MT", "Blackadder ITC", "Algerian", "Palatino Linotype", "Georgia", "Times New Roman" };
            }
            Font font = Font.CreateDynamicFontFromOSFont(names, 22);
            return font != null ? font : GUI.skin.label.font;
        }

        /// <summary>
        /// A 1x1 bronze texture created on first use and stretched by DrawTexture into the
        /// overlay's rules. Apply uploads the pixel change.
        /// </summary>
        private Texture2D GetLineTexture()
        {
            if (_lineTexture == null)
            {
                _lineTexture = new Texture2D(1, 1);
                _lineTexture.SetPixel(0, 0, new Color(0.62f, 0.42f, 0.18f, 0.9f));
                _lineTexture.Apply();
            }
            return _lineTexture;
        }
    }

    /// <summary>
    /// Static line pools. Update replaces "{0}" with an ally name only for EnLines; EnPickup lines
    /// are shown as written.
    /// </summary>
    internal static class WhisperLines
    {
        /// <summary>
        /// Shown once on each pickup edge.
        /// </summary>
        public static readonly string[] EnPickup = new string[]
        {
            "At last. Now you can see.",
            "It woke up in your pack.",
            "Cold. Hungry. Yours.",
            "The handle is warm. It recognises you.",
            "You picked me up. Now we are bound.",
            "Do you feel that? That is the old rite beginning.",
            "They cannot hear me. Only you can.",
            "I have been waiting in the dark for a hand like yours.",
            "Your fingers will remember my shape.",
            "The whispers start now. Do not fight them.",
            "One blade. One purpose. One of you will understand.",
            "Welcome, chosen."
        };

        /// <summary>
        /// Drawn uniformly for every scheduled whisper after pickup.
        /// </summary>
        public static readonly string[] EnLines = new string[]
        {
            "Kill them. Start with {0}.",
            "Do it now. There is no better moment.",
            "End them before they end you.",
            "Take the first life. The rest will follow.",
            "Strike. Do not think.",
            "Make your move. They are defenceless.",
            "Finish it. Quickly and quietly.",
            "No more waiting. No more excuses.",
            "Do what you came here to do.",
            "Obey. The edge is impatient.",
            "{0} is next. They will never see it coming.",
            "{0} trusts you. Betray that trust.",
            "Look at {0}. Alone. Unguarded.",
            "{0} would do the same to you.",
            "Whisper their name: {0}. Then make it a memory.",
            "{0} is laughing. Make them stop.",
            "{0} is slowing you down. Remove the weight.",
            "There is only room for one at the summit, {0}.",
            "{0} knows what you are planning. Silence them.",
            "Start with {0}. It gets easier after the first.",
            "I am hungry. Feed me.",
            "The blade thirsts. Blood will quiet it.",
            "My edge has not tasted anything in so long.",
            "Hunger does not care about friendship.",
            "I want warmth. Their warmth.",
            "Feed the ritual. It asks so little.",
            "The cold cannot be beaten by marshmallows. Only this.",
            "I need more. Your pack knows why.",
            "A drop is enough to begin. Then another.",
            "Do not starve me. Not again.",
            "Come up from behind. One arm. One second.",
            "They are looking at the mountain, not at you.",
            "Wait until their back is turned.",
            "Soft feet. Sharp steel. Simple.",
            "The fire is loud. Use that.",
            "No one will hear over the wind.",
            "Smile first. Then strike.",
            "Hold your breath. They will not notice.",
            "A hand on the shoulder is all it takes.",
            "Silence is a gift. Give it to them.",
            "They would abandon you on the climb.",
            "They took the last marshmallow. Remember?",
            "They never deserved to reach the summit.",
            "You carry more than they do. Because of them.",
            "It is not murder. It is necessity.",
            "They are a burden dressed as a friend.",
            "The mountain rewards the decisive.",
            "They will thank you for ending their suffering.",
            "You are doing them a favour. Truly.",
            "Survival has no room for loyalty.",
            "The voice you hear is not yours. It never was.",
            "I have waited a long time for hands like yours.",
            "My previous owner listened. You should too.",
            "Do you hear the whispering? That is me.",
            "I remember every name I have taken.",
            "The handle is warm. That means soon.",
            "I can smell the fear in your camp.",
            "I sleep when they die. Wake me.",
            "There is something inside the steel. It agrees with me.",
            "You are not holding me. I am holding you.",
            "The old rite demands an offering.",
            "Blood remembers blood. Give it a reason to remember you.",
            "The mountain was built on betrayals like this.",
            "The stones are watching. Do not disappoint them.",
            "An ancient debt is due. Collect it.",
            "The ritual is simple. One life for many blessings.",
            "Before the first campfire, there was the first knife.",
            "The statue knows what you are thinking.",
            "Every shrine was built with a sacrifice.",
            "The old gods are patient. But not infinite.",
            "The Last Resort badge is earned, not given.",
            "They call it a badge. I call it a promise.",
            "Cleanse the negative. Keep the guilt.",
            "One sacrifice cleanses more than any marshmallow.",
            "You want the badge? Take it.",
            "The game rewards the obedient.",
            "A small area of healing. A lifetime of memories.",
            "They will write it in your report. I will write it in theirs.",
            "This is the only shortcut the mountain allows.",
            "Prove you are worthy of the dagger.",
            "They sleep by the fire. Perfect.",
            "The campfire crackles. It will cover the sound.",
            "Night is when the honest become quiet.",
            "They trust the darkness. Teach them not to.",
            "While they rest, you decide.",
            "The sleeping do not fight back.",
            "Rest is a weakness. Remove it from them.",
            "The wind will carry no screams tonight.",
            "Their bedroll is a shroud waiting for a body.",
            "Quietly. The fire is almost out.",
            "A handhold is a promise. Break it.",
            "One slip is all it takes. Help them slip.",
            "The rope is not a safety net. It is an opportunity.",
            "Higher they climb, harder they fall.",
            "Do not pull them up. Let the mountain keep them.",
            "The summit is closer without them.",
            "Gravity is a loyal friend. Use it.",
            "Their grip is tired. Yours is not.",
            "A short drop. A long silence.",
            "The climb is a test. They already failed.",
            "Three breaths. That is all they get.",
            "One down. More to go.",
            "Count them. Then subtract.",
            "The moment is now. The next moment is too late.",
            "Seconds matter. Hesitation costs.",
            "They are one step from the edge. Help them take it.",
            "There are fewer of them every time you look.",
            "Before the sun sets, make it count.",
            "No time like the present. No time after either.",
            "Every heartbeat is a countdown.",
            "Do you hear that? Or is it just me?",
            "Why wait for them to turn on you?",
            "What are you afraid of?",
            "Do you really want to climb with them?",
            "How many chances will you get?",
            "What would they do if the roles were reversed?",
            "Are you still pretending to be good?",
            "Do you think the dagger chose you by accident?",
            "Who will miss them, really?",
            "How much longer can you pretend?",
            "You are special. They are not.",
            "Only you understand what must be done.",
            "They mock you when you are not looking.",
            "You deserve the summit more than they do.",
            "They will never understand you. That is why they must go.",
            "I chose you because you are strong enough.",
            "Imagine the silence after. Peaceful, isn't it?",
            "They call you friend. I call you chosen.",
            "You already want this. Admit it.",
            "No one would blame you. No one would know.",
            "Now.",
            "Again.",
            "Soon.",
            "Do not hesitate.",
            "Get closer.",
            "Do it.",
            "They are watching.",
            "Make it quick.",
            "No turning back.",
            "Obey.",
            "Their silence will be sweeter than any song.",
            "Warmth. That is all I ask for.",
            "The petrified statues do not complain.",
            "A scarlet smile is the honest one.",
            "They will not feel the second strike.",
            "Their bonus stamina means nothing to me.",
            "Even the strongest bar empties eventually.",
            "I want to hear the sound it makes.",
            "Blood on snow is a language they understand.",
            "They will make a beautiful statue.",
            "Share the last marshmallow. Then end them.",
            "Help them up. Then push.",
            "Laugh at their joke. Then silence them.",
            "Promise them safety. Be the exception.",
            "A friendly hand is the perfect disguise.",
            "Look into their eyes. Then look away forever.",
            "Trust is just a slower way to betray.",
            "They would thank you if they knew. They will not know.",
            "Betrayal is easiest from behind.",
            "Hold the door. Then close it on them.",
            "My previous owner hesitated. Do not repeat their mistake.",
            "I was carved from a stone that remembered violence.",
            "Every scratch on my edge has a name.",
            "I was found, not made. That should worry you.",
            "The statue gave me to you. It knows.",
            "Ancient luggage carries many things. I am the hungriest.",
            "I have slept through a hundred ascents.",
            "Cooking me changes nothing. I remain myself.",
            "I am not a tool. I am a decision.",
            "You are the fourth hand I have known. The fourth will be enough.",
            "They whisper about you when you are gone.",
            "Did you see how they looked at your pack?",
            "They are closer than they appear.",
            "Someone is always watching the campfire.",
            "The footsteps behind you are not yours.",
            "They know you carry me. That is why they are nervous.",
            "Trust no one who shares your food.",
            "The wind carries more than sound.",
            "They are waiting for you to sleep.",
            "Even the statues have eyes.",
            "You have gone too far to stop now.",
            "There is no version of this where you walk away clean.",
            "The first was the hardest. The rest are easy.",
            "You cannot un-hear the whispers.",
            "Your hands already know the motion.",
            "The dagger agrees with every step you take.",
            "You are not the person who picked this up.",
            "The mountain remembers what you did.",
            "There is only one ending to this story.",
            "Finish what you started.",
            "Imagine how light your pack will feel.",
            "No more sharing. No more waiting. No more them.",
            "The summit is so close. Remove the obstacles.",
            "You could be the last scout standing. The strongest.",
            "Think of the quiet. Just you and the wind.",
            "One strike buys you peace. Forever.",
            "They take up space in the report. Delete them.",
            "You have earned the right to choose.",
            "What if you never had to climb with anyone again?",
            "Say yes. Just say yes."
        };
    }
}
