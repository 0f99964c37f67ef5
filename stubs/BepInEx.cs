// Stand-in for the BepInEx loader: the plug-in attributes and base class are plain, while its
// config does its real work on the INI files, through the ini-parser package.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IniParser;
using IniParser.Model;
using UnityEngine;

namespace BepInEx
{
    public class BaseUnityPlugin : MonoBehaviour
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags
        {
            HardDependency = 1
        }

        public BepInDependency(string DependencyGUID, DependencyFlags Flags)
        {
        }
    }

    public static class Paths
    {
        // The folder of the config files; the host sets it.
        public static string ConfigPath { get; set; }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly string path;
        private readonly FileIniDataParser parser = new FileIniDataParser();
        private readonly IniData data;
        private readonly Dictionary<string, object> entries = new Dictionary<string, object>();

        public ConfigFile(string configPath, bool saveOnInit)
        {
            path = configPath;
            parser.Parser.Configuration.CommentString = "#";
            data = File.Exists(path) ? parser.ReadFile(path) : parser.Parser.Parse("");
            if (saveOnInit)
                Save();
        }

        /// <summary>
        /// A value already in the file wins; else the default is written to the file. The same
        /// section and key bound twice give the same entry.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            string id = section + "\n" + key;
            if (entries.TryGetValue(id, out object entry))
                return (ConfigEntry<T>)entry;

            string text = data[section][key];
            ConfigEntry<T> newEntry = new ConfigEntry<T>
            {
                Value = text == null ? defaultValue : (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture)
            };
            entries[id] = newEntry;
            if (text == null)
            {
                data[section][key] = Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
                if (description != "")
                    data[section].GetKeyData(key).Comments.Add(" " + description);
                Save();
            }
            return newEntry;
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            parser.WriteFile(path, data);
        }
    }

    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }
}
