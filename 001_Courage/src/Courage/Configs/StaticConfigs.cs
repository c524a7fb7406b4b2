using SyroLio.Core;
using SyroLio.Data;
using SyroLio.Data.Xml;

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

        public StaticConfigs()
        {
            CharactersStaticConfig = new CharactersStaticConfig();
            GameSettingsStaticConfig = new GameSettingsStaticConfig();
        }
    }
}
