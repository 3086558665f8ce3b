// Stand-in for BepInEx, the plug-in loader: the plug-in attribute, the plug-in base class, its log and its config file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using IniParser;
using IniParser.Model;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }

        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
            Name = name;
            Version = version;
        }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected ManualLogSource Logger { get; }
        public ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            // The loader keeps each plug-in's settings in BepInEx/config/<guid>.cfg.
            BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>();
            Logger = new ManualLogSource(info.Name);
            Config = new ConfigFile(Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config", info.GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public string SourceName { get; }

        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName;
        }

        public void LogInfo(object data) => Log("Info", data);
        public void LogDebug(object data) => Log("Debug", data);
        public void LogWarning(object data) => Log("Warning", data);

        private void Log(string level, object data)
        {
            Console.WriteLine($"[{level,-7}:{SourceName}] {data}");
        }
    }
}

namespace BepInEx.Configuration
{
    public abstract class ConfigEntryBase
    {
        public string Section { get; }
        public string Key { get; }
        public string Description { get; }
        internal abstract string TextValue { get; }

        protected ConfigEntryBase(string section, string key, string description)
        {
            Section = section;
            Key = key;
            Description = description;
        }
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        /// <summary>
        /// Setting Value here only changes the property; in BepInEx it raises SettingChanged and,
        /// with SaveOnConfigSet on, saves the file.
        /// </summary>
        public T Value { get; set; }
        internal override string TextValue => Convert.ToString(Value, CultureInfo.InvariantCulture);

        internal ConfigEntry(string section, string key, T value, string description) : base(section, key, description)
        {
            Value = value;
        }
    }

    public class ConfigFile
    {
        private readonly string _path;
        private readonly FileIniDataParser _parser = new FileIniDataParser();
        private readonly IniData _file;
        private readonly List<ConfigEntryBase> _entries = new List<ConfigEntryBase>();

        public ConfigFile(string path)
        {
            _path = path;
            _parser.Parser.Configuration.CommentString = "#";
            _file = File.Exists(path) ? _parser.ReadFile(path) : new IniData();
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            T value = defaultValue;
            // Nothing is written until Save is called, whereas BepInEx saves on Bind by default;
            // binding the same section and key twice also adds a second entry here, where BepInEx
            // returns the one already bound.
            if (_file.TryGetKey(section + "." + key, out string text))
                value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            ConfigEntry<T> entry = new ConfigEntry<T>(section, key, value, description);
            _entries.Add(entry);
            return entry;
        }

        public void Save()
        {
            IniData data = new IniData();
            data.Configuration.CommentString = "#";
            foreach (ConfigEntryBase entry in _entries)
            {
                data[entry.Section].AddKey(entry.Key, entry.TextValue);
                data[entry.Section].GetKeyData(entry.Key).Comments.Add(" " + entry.Description);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            _parser.WriteFile(_path, data);
        }
    }
}
