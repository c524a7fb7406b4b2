/*
 * Persisted app settings: sound, music, tutorials, the two ad triggers and the rate-game prompt
 * flag, stored as JSON under kFileName through the SyroLio config base.
 */
using SyroLio.Data.Serialization;

namespace Courage.Configs
{
    public sealed class AppSettingsSavableConfig : SyroLio.Data.Config<AppSettingsSavableConfig, JSonSerializationPolicy>
    {
        public const string kFileName = "AppSettingsSavableConfig";

        public int ClientStaticConfigsDataVersion { get; private set; }

        public bool SoundOn;
        public bool MusicOn;
        public bool TutorialsOn;
        public bool IsShowAdsOnGameOver;
        public bool IsShowAdsOnPauseMenuRestartClick;
        public bool NeedToShowRateGamePopUp;

        /// <summary>
        /// Every flag starts true and the data version starts at 1, so a first run with no saved
        /// file has all of these features on.
        /// </summary>
        public AppSettingsSavableConfig() : base(kFileName)
        {
            ClientStaticConfigsDataVersion = 1;

            SoundOn = true;
            MusicOn = true;
            TutorialsOn = true;
            IsShowAdsOnGameOver = true;
            IsShowAdsOnPauseMenuRestartClick = true;
            NeedToShowRateGamePopUp = true;
        }
    }
}
