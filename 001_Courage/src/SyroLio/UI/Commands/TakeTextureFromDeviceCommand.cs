/*
 * Reads a photo name, a camera flag and an optional scale from args, with the scale defaulting to
 * 0.3. The command completes only through OnImageLoaded, which reports success, or OnCancel, which
 * reports failure.
 */
using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI.Commands
{
    public sealed class TakeTextureFromDeviceCommand : StateCommand
    {
        public Texture2D LoadedTexture { get; private set; }

        private string _photoName;
        private float _scaleImage = 0.3f;

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            this._photoName = args[0] as string;
            bool loadFromCamera = (bool)args[1];

            // When a third arg is given, it must be a boxed float, because the unboxing cast fails
            // for other numeric types.
            if (args.Length > 2)
            {
                _scaleImage = (float)args[2];
            }

            if (loadFromCamera)
            {
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
        }

        private void OnImageLoaded(string imagePath)
        {
            FinishCommand(true);
        }

        private void OnCancel()
        {
            FinishCommand(false);
        }
    }
}
