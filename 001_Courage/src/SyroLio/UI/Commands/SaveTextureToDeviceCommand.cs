using System;
using System.IO;
using SyroLio.Core;
using SyroLio.Data;
using UnityEngine;

namespace SyroLio.UI.Commands
{
    public sealed class SaveTextureToDeviceCommand : StateCommand
    {
        private const string IMAGES_FOLDER = "Images";
        private const string TEXTURE_FORMAT = ".png";

        private static string GetTexturePath()
        {
            return Path.Combine(ConfigHelper.GetPath(StorageType.Documents), IMAGES_FOLDER);

        }

        public static string GetFullTextureName(string name)
        {
            string path = Path.Combine(GetTexturePath(), name + TEXTURE_FORMAT);
            // The prefix makes this a URL for WWW, while FinalPath stays a plain file-system path.
            path = "file://" + path;

            return path;
        }

        public string FinalPath { get; private set; }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            SaveTexture((Texture2D) args[0], (string) args[1]);
        }

        private void SaveTexture(Texture2D texture, string name)
        {
            FinalPath = GetTexturePath();

            if (!Directory.Exists(this.FinalPath))
            {
                Directory.CreateDirectory(this.FinalPath);
            }

            // The name comes without an extension; for example, "avatar" becomes
            // Images/avatar.png.
            name += TEXTURE_FORMAT;

            this.FinalPath = Path.Combine(this.FinalPath, name);

            try
            {
                byte[] bytes = texture.EncodeToPNG();
                // A file with the same name is overwritten.
                File.WriteAllBytes(this.FinalPath, bytes);
            }
            catch (Exception exception)
            {
                MonoLog.LogException(MonoLogChannel.Exceptions, exception, "Unable to store image to path " + this.FinalPath);
                FinishCommand(false);
            }

            // Reports success only when nothing failed; after a failure the command has already
            // finished and this call does nothing.
            FinishCommand(true);
        }
    }
}
