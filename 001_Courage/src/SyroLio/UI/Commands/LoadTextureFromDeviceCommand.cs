/*
 * Loads a PNG saved by SaveTextureToDeviceCommand back from device storage and puts it on a
 * material. OnStart takes the name and the material from args, and an empty name fails at once.
 * Otherwise a coroutine polls a WWW request every 0.1 s and finishes true or false depending on
 * its error. The request is kept in a field so OnReleaseResources can dispose of it.
 */
using System.Collections;
using SyroLio.Core;

using UnityEngine;

namespace SyroLio.UI.Commands
{
    public sealed class LoadTextureFromDeviceCommand : StateCommand
    {
        private WWW _www;

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            string name = (string) args[0];

            if (string.IsNullOrEmpty(name))
            {
                this.FinishCommand(false);
            }
            else
            {
                this.StartCoroutine(LoadSprite(name, args[1] as Material));
            }
        }

        protected override void OnReleaseResources()
        {
            if (_www != null)
            {
                _www.Dispose();
                _www = null;
            }

        }

        private IEnumerator LoadSprite(string name, Material material)
        {
            string pathToSprite = SaveTextureToDeviceCommand.GetFullTextureName(name);
            _www = new WWW(pathToSprite);

            while (!_www.isDone)
            {
                yield return new WaitForSeconds(0.1f);
            }

            if(string.IsNullOrEmpty(_www.error))
            {
                ResizeTextureToSquare(material, _www.texture);
                FinishCommand(true);
            }
            else
            {
                MonoLog.Log(MonoLogChannel.Exceptions, "Unable to load from resources picture " + pathToSprite + ". Error:" + _www.error);
                FinishCommand(false);
            }
        }

        public static void ResizeTextureToSquare(Material material, Texture2D texture)
        {
            material.mainTexture = texture;

            // texelSize is (1/width, 1/height), so ratio is width/height. For example, a texture
            // 100 wide and 200 tall gives ratio 0.5, so the scale is (1, 0.5) and the offset is
            // (0, 0.5), and the top square half of the image is shown.
            float ratio = texture.texelSize.y / texture.texelSize.x;
            material.mainTextureScale = new Vector2(1f, ratio);
            material.mainTextureOffset = new Vector2(0f, 1f - ratio);
        }
    }
}
