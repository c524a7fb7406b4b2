/*
 * Saved player progress: one PlayerDomain wrapped in a JSON config named kFileName, starting from
 * a fresh PlayerDomain.
 */
using Courage.Domain;
using SyroLio.Data.Serialization;

namespace Courage.Configs
{
    public sealed class PlayerSavableConfig : SyroLio.Data.Config<PlayerSavableConfig, JSonSerializationPolicy>
    {
        public const string kFileName = "PlayerSavableConfig";

        public PlayerDomain Player;

        public PlayerSavableConfig() : base(kFileName)
        {
            Player = new PlayerDomain();
        }
    }
}
