/*
 * Awake stores the plugin's BepInEx config file in the static TrialsOfOdinConfig field, then calls
 * Configurator.Init, which runs with that field already set.
 */
using BepInEx;
using BepInEx.Configuration;
using Telretia.TrialsOfOdin.Config;

namespace Telretia.TrialsOfOdin
{
    [BepInPlugin(GUID, "Trials of Odin", "1.0.0")]
    public class TrialsOfOdinPlugin : BaseUnityPlugin
    {
        public const string GUID = "Telretia.TrialsOfOdin";
        public static ConfigFile TrialsOfOdinConfig;

        private void Awake()
        {
            TrialsOfOdinConfig = Config;
            Configurator.Init();
        }
    }
}
