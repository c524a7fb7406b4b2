using SyroLio.Core;
using SyroLio.Data;

#pragma warning disable 649

namespace Courage.Configs
{
    /// <summary>
    /// Bundles the built-in game tuning configs; unlike the savable set, these are always built
    /// from constructor defaults and never read from disk here.
    /// </summary>
    public class StaticConfigs
    {
        public const string kSubfolderName = "StaticConfigs";

        public CharactersStaticConfig CharactersStaticConfig;
        public GameSettingsStaticConfig GameSettingsStaticConfig;
        // Seconds from a boss starting to close in to its appearing noise.
        public float GirlBossCloseningDelay;

        public StaticConfigs()
        {
            CharactersStaticConfig = new CharactersStaticConfig();
            GameSettingsStaticConfig = new GameSettingsStaticConfig();
        }
    }
}
