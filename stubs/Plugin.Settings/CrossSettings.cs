// Stand-in for Plugin.Settings (Xam.Plugins.Settings): values persisted as JSON in the file that
// SYTATIA_SETTINGS names, else in the user's application-data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Only bool reads and writes are declared here, unlike the library's ISettings, which also
    /// stores other value types such as strings and numbers.
    /// </summary>
    public interface ISettings
    {
        bool GetValueOrDefault(string key, bool defaultValue);
        bool AddOrUpdateValue(string key, bool value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();

        class FileSettings : ISettings
        {
            static string FilePath => Environment.GetEnvironmentVariable("SYTATIA_SETTINGS")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "SytaTia", "settings.json");

            Dictionary<string, bool> Read() => File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, bool>>(File.ReadAllText(FilePath))
                : new Dictionary<string, bool>();

            public bool GetValueOrDefault(string key, bool defaultValue) => Read().TryGetValue(key, out var value) ? value : defaultValue;

            public bool AddOrUpdateValue(string key, bool value)
            {
                var values = Read();
                values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
                return true;
            }
        }
    }
}
