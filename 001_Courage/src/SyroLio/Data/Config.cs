/*
 * Maps a storage type, subfolder and file name to a path under Application.persistentDataPath, and
 * moves a config between that file and TPolicy's Store and Restore. The exists check and Load are
 * static and take the file name as an argument; Save works on an instance and uses the name passed
 * to the constructor.
 */
using System.IO;
using SyroLio.Data.Serialization;
using UnityEngine;

namespace SyroLio.Data
{
    public enum StorageType
    {
        Documents
    }

    public static class ConfigHelper
    {
        /// <summary>
        /// A folder named after the storage type under persistentDataPath, e.g. ".../Documents".
        /// </summary>
        public static string GetPath(StorageType storageType)
        {
            return Path.Combine(Application.persistentDataPath, storageType.ToString());
        }
    }

    /// <summary>
    /// A config stored as GetPath(storage)/subfolder/fileName.extension in TPolicy's format.
    /// </summary>
    public abstract class Config<T, TPolicy>
        where T : Config<T, TPolicy>, new()
        where TPolicy : SerializationPolicy, new()
    {
        private readonly string _fileName;

        protected Config(string fileName)
        {
            _fileName = fileName;
        }

        private static string GetFilePath(StorageType storageType, string subfolder, string fileName)
        {
            // A new TPolicy supplies the extension; for example, Documents with subfolder "Saves",
            // name "player" and the JSON policy gives
            // persistentDataPath/Documents/Saves/player.json.
            return Path.Combine(ConfigHelper.GetPath(storageType), subfolder, fileName + "." + new TPolicy().FileExtention);
        }

        public static bool IsExistsWithSubfolder(StorageType storageType, string subfolder, string fileName)
        {
            return File.Exists(GetFilePath(storageType, subfolder, fileName));
        }

        public static T LoadWithSubfolder(StorageType storageType, string subfolder, string fileName)
        {
            using (var stream = File.OpenRead(GetFilePath(storageType, subfolder, fileName)))
            {
                // File.OpenRead throws when the file is absent, so call IsExistsWithSubfolder
                // first; the stream is closed after Restore returns.
                return new TPolicy().Restore<T>(stream);
            }
        }

        public void SaveWithSubfolder(StorageType storageType, string subfolder)
        {
            var path = GetFilePath(storageType, subfolder, _fileName);
            // Creates any missing folders first; File.Create then overwrites a file that already
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
            {
                new TPolicy().Store((T)this, stream);
            }
        }
    }
}
