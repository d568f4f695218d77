/*
 * Tests load the plugin as the chainloader would, then check the config file it writes and the
 * values bound from it. Each test starts with no config file. The second test edits the written
 * file and loads the plugin again, so its values are read back from the file rather than taken
 * from defaults.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Telretia.TrialsOfOdin;
using Xunit;
using static Telretia.TrialsOfOdin.Config.Configurator;

public class PluginTests
{
    public PluginTests()
    {
        // The path is relative to the working directory, where BaseUnityPlugin's constructor puts
        // the cfg, so deleting it makes every test start from defaults.
        if (Directory.Exists("BepInEx")) Directory.Delete("BepInEx", true);
    }

    // Creates the plugin and calls its Awake, as the chainloader does; returns the config file's text.
    static string Load()
    {
        var plugin = new TrialsOfOdinPlugin();
        // Awake is private, so reflection is the only way to call it.
        typeof(TrialsOfOdinPlugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
        return File.ReadAllText(TrialsOfOdinPlugin.TrialsOfOdinConfig.ConfigFilePath);
    }

    [Fact]
    public void LoadingWritesEverySettingWithItsDefault()
    {
        var text = Load();

        // Splitting on '[' and skipping the text before the first bracket leaves one piece per
        // section; the piece's name is the text up to ']' and its " = " count is its number of
        // settings.
        var counts = text.Split('[').Skip(1).ToDictionary(s => s.Substring(0, s.IndexOf(']')), s => Regex.Matches(s, " = ").Count);
        Assert.Equal(new[] { "TrialsOfOdin.Base", "TrialsOfOdin.Enemies", "TrialsOfOdin.IronMan", "TrialsOfOdin.EventSystem" }, counts.Keys);
        // The sections appear in the order they were first bound, because GroupBy keeps first-seen
        // order.
        Assert.Equal(new[] { 7, 8, 3, 1 }, counts.Values);
        Assert.Contains("# Difficulty Percentage increase per player (40% default value)" + Environment.NewLine + "BaseDifficultyIncreaseFactor = 0.4" + Environment.NewLine, text);
        Assert.Contains("LowLevelChance = 95", text);
        Assert.Equal(0.4f, TrialsOfOdinConfig.BaseDifficultyIncreaseFactor.Value);
        Assert.Equal(10, TrialsOfOdinConfig.HighestLevel.Value);
        Assert.False(TrialsOfOdinConfig.IronMan.Value);
    }

    [Fact]
    public void EditedValuesTakeEffectAndUnparsableOnesKeepTheirDefault()
    {
        // "IronMan = False" does not occur inside "IronManLite = False", so only IronMan changes,
        // as the IronManLite check below confirms.
        var text = Load()
            .Replace("IronMan = False", "IronMan = True")
            .Replace("LowLevelChance = 95", "LowLevelChance = 80")
            .Replace("ForcedPlayerCount = 1", "ForcedPlayerCount = two")
            .Replace("BaseDifficultyIncreaseFactor = 0.4", "BaseDifficultyIncreaseFactor = 0.5");
        File.WriteAllText(TrialsOfOdinPlugin.TrialsOfOdinConfig.ConfigFilePath, text);
        var culture = Thread.CurrentThread.CurrentCulture;
        // Under de-DE, "0.5" read with the current culture would lose its decimal point; the
        // expected 0.5 shows it is parsed with the invariant culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        text = Load();
        Thread.CurrentThread.CurrentCulture = culture;

        Assert.True(TrialsOfOdinConfig.IronMan.Value);
        Assert.False(TrialsOfOdinConfig.IronManLite.Value);
        Assert.Equal(80, TrialsOfOdinConfig.LowLevelChance.Value);
        // "two" fails to convert, so the default 1 stays and is written back to the file.
        Assert.Equal(1, TrialsOfOdinConfig.ForcedPlayerCount.Value);
        Assert.Equal(0.5f, TrialsOfOdinConfig.BaseDifficultyIncreaseFactor.Value);
        Assert.Contains("IronMan = True", text);
        Assert.Contains("LowLevelChance = 80", text);
        Assert.Contains("ForcedPlayerCount = 1", text);
        Assert.Contains("BaseDifficultyIncreaseFactor = 0.5", text);
    }
}
