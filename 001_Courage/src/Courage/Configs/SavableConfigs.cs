/*
 * Loads the two savable configs from the SavableConfigs subfolder of Documents storage at
 * construction, and writes both back when Save is called.
 */
using SyroLio.Core;
using SyroLio.Data;

#pragma warning disable 649

namespace Courage.Configs
{
    public class SavableConfigs
    {
        public const string kSubfolderName = "SavableConfigs";

        public AppSettingsSavableConfig AppSettingsSavableConfig;
        public PlayerSavableConfig PlayerSavableConfig;

        public SavableConfigs()
        {
            // Each config is loaded only if its file exists. Otherwise it falls back to its
            // constructor defaults, which reach disk only once Save runs.
            if (AppSettingsSavableConfig.IsExistsWithSubfolder(StorageType.Documents, kSubfolderName,
                AppSettingsSavableConfig.kFileName))
            {
                AppSettingsSavableConfig =
                    AppSettingsSavableConfig.LoadWithSubfolder(StorageType.Documents, kSubfolderName,
                        AppSettingsSavableConfig.kFileName);
            }
            else
            {
                AppSettingsSavableConfig = new AppSettingsSavableConfig();
            }

            if (PlayerSavableConfig.IsExistsWithSubfolder(StorageType.Documents, kSubfolderName,
                PlayerSavableConfig.kFileName))
            {
                PlayerSavableConfig =
                    PlayerSavableConfig.LoadWithSubfolder(StorageType.Documents, kSubfolderName,
                        PlayerSavableConfig.kFileName);
            }
            else
            {
                PlayerSavableConfig = new PlayerSavableConfig();
            }
        }

        /// <summary>
        /// Writes app settings first, then player data, into the same subfolder the constructor
        /// reads from, so the next construction loads these values.
        /// </summary>
        public void Save()
        {
            AppSettingsSavableConfig.SaveWithSubfolder(StorageType.Documents, kSubfolderName);
            PlayerSavableConfig.SaveWithSubfolder(StorageType.Documents, kSubfolderName);
        }
    }
}
