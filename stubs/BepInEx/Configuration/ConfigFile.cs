// Stands in for BepInEx's configuration: settings bound to a .cfg file of [Section] and "Key = value" lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        /// <summary>
        /// Setting Value here only stores it, unlike BepInEx, whose setter also raises
        /// SettingChanged and can save the file.
        /// </summary>
        public T Value { get; set; }
    }

    public class ConfigFile
    {
        private readonly Dictionary<string, string> read = new Dictionary<string, string>();
        private readonly List<Tuple<string, string, string, Func<string>>> bound = new List<Tuple<string, string, string, Func<string>>>();

        public ConfigFile(string path)
        {
            ConfigFilePath = path;
            if (!File.Exists(path)) return;
            string section = "";
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]")) section = line.Substring(1, line.Length - 2);
                else if (eq > 0 && !line.StartsWith("#")) read[section + "\n" + line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        public string ConfigFilePath { get; }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var entry = new ConfigEntry<T> { Value = defaultValue };
            if (read.TryGetValue(section + "\n" + key, out var text))
            {
                try { entry.Value = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture); }
                catch (Exception e) when (e is FormatException || e is OverflowException) { }
            }
            bound.Add(Tuple.Create(section, key, description, (Func<string>)(() => Convert.ToString(entry.Value, CultureInfo.InvariantCulture))));

            var file = new StringBuilder();
            foreach (var group in bound.GroupBy(b => b.Item1))
            {
                file.AppendLine("[" + group.Key + "]").AppendLine();
                foreach (var b in group) file.AppendLine("# " + b.Item3).AppendLine(b.Item2 + " = " + b.Item4()).AppendLine();
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            File.WriteAllText(ConfigFilePath, file.ToString());
            return entry;
        }
    }
}
