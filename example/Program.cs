// Stands in for BepInEx's chainloader: creates the plugin, calls its Awake as Unity does, and prints its config file.
using System;
using System.IO;
using System.Reflection;
using Telretia.TrialsOfOdin;

class Program
{
    static void Main()
    {
        var plugin = new TrialsOfOdinPlugin();
        // Awake is private, so it needs NonPublic reflection; Unity finds and calls it by name.
        typeof(TrialsOfOdinPlugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
        Console.WriteLine(TrialsOfOdinPlugin.TrialsOfOdinConfig.ConfigFilePath);
        Console.Write(File.ReadAllText(TrialsOfOdinPlugin.TrialsOfOdinConfig.ConfigFilePath));
    }
}
