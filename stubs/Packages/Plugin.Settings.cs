// Stands in for the NuGet package Xam.Plugins.Settings (namespaces Plugin.Settings and
// Plugin.Settings.Abstractions): CrossSettings.Current, a small key/value store kept in the file
// Settings.json in the app's data folder (Environment.SpecialFolder.Personal, created if missing;
// on Linux .NET that is $HOME/Documents), so the values outlive a restart. Values are kept as
// invariant-culture text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        bool GetValueOrDefault(string key, bool defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        string GetValueOrDefault(string key, string defaultValue);
        DateTime GetValueOrDefault(string key, DateTime defaultValue);

        bool AddOrUpdateValue(string key, bool value);
        bool AddOrUpdateValue(string key, int value);
        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, DateTime value);

        void Remove(string key);
        bool Contains(string key);
        void Clear();
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        private static readonly Lazy<ISettings> _current = new Lazy<ISettings>(() => new SettingsImplementation());

        public static ISettings Current => _current.Value;
    }

    /// <summary>
    /// Reads the file when first used and again whenever the data folder changes (a new HOME);
    /// every change is written straight back.
    /// </summary>
    public class SettingsImplementation : ISettings
    {
        private const string FileName = "Settings.json";

        private readonly object _lock = new object();
        private Dictionary<string, string> _values;
        private string _path;

        /// <summary>
        /// Values live in a JSON file here, where the plugin uses each platform's own preference
        /// store.
        /// </summary>
        private Dictionary<string, string> Values
        {
            get
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), FileName);
                if (_values == null || path != _path)
                {
                    _path = path;
                    _values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        private string Get(string key)
        {
            lock (_lock)
            {
                return Values.TryGetValue(key, out var text) ? text : null;
            }
        }

        private bool Set(string key, string text)
        {
            lock (_lock)
            {
                var values = Values;
                if (text == null)
                    values.Remove(key);
                else
                    values[key] = text;
                Save();
                return true;
            }
        }

        private void Save()
        {
            var temp = _path + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(_values));
            File.Move(temp, _path, true);
        }

        public bool GetValueOrDefault(string key, bool defaultValue) =>
            bool.TryParse(Get(key), out var value) ? value : defaultValue;

        public int GetValueOrDefault(string key, int defaultValue) =>
            int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

        public string GetValueOrDefault(string key, string defaultValue) => Get(key) ?? defaultValue;

        public DateTime GetValueOrDefault(string key, DateTime defaultValue) =>
            DateTime.TryParse(Get(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var value) ? value : defaultValue;

        public bool AddOrUpdateValue(string key, bool value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public bool AddOrUpdateValue(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        /// <summary>A null value removes the key, so the caller's default comes back.</summary>
        public bool AddOrUpdateValue(string key, string value) => Set(key, value);

        public bool AddOrUpdateValue(string key, DateTime value) => Set(key, value.ToString("o", CultureInfo.InvariantCulture));

        public void Remove(string key) => Set(key, null);

        public bool Contains(string key) => Get(key) != null;

        public void Clear()
        {
            lock (_lock)
            {
                Values.Clear();
                Save();
            }
        }
    }
}
