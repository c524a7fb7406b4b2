/*
 * Captures part of the screen to a PNG under persistentDataPath/Screenshots and returns the file's
 * path as the command result. OnAwake starts a coroutine that waits for the end of the frame, when
 * rendering is complete and ReadPixels can read it. The capture rectangle is either the camera's
 * whole pixel rect or four world-space corners projected to the screen. Width and height come from
 * those corners, the file is written, and the command finishes with success.
 */
using System.Collections;
using System.IO;
using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI.Commands
{
    public class TakeScreenshotCommand : StateCommand<TakeScreenshotCommand.ParamsClass, string>
    {
        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            StartCoroutine(SavePNG());
        }

        private IEnumerator SavePNG()
        {
            yield return new WaitForEndOfFrame();

            string folderPath = Path.Combine(Application.persistentDataPath, "Screenshots");
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // An existing screenshot with the same name is overwritten.
            string screenShotPath = Path.Combine(folderPath, Params.ScreenshotName + ".png");

            // The corners are ordered bottom-left, top-left, top-right, bottom-right, as the
            // full-camera branch sets them, and CapturableRectCorners must follow the same order.
            Vector3[] screenSpaceCorners = new Vector3[4];

            if (Params.SaveAllCameraScope)
            {
                screenSpaceCorners[0] = new Vector3 (Params.TargetCamera .pixelRect.xMin, Params.TargetCamera .pixelRect.yMin);
                screenSpaceCorners[1] = new Vector3 (Params.TargetCamera .pixelRect.xMin, Params.TargetCamera .pixelRect.yMax);
                screenSpaceCorners[2] = new Vector3 (Params.TargetCamera .pixelRect.xMax, Params.TargetCamera .pixelRect.yMax);
                screenSpaceCorners[3] = new Vector3 (Params.TargetCamera .pixelRect.xMax, Params.TargetCamera .pixelRect.yMin);
            }
            else
            {
                for (int i = 0; i < screenSpaceCorners.Length; i++)
                    screenSpaceCorners[i] = Params.TargetCamera .WorldToScreenPoint(Params.CapturableRectCorners[i]);
            }

            // For a pixelRect of (0, 0, 800, 600), the corners are (0,0), (0,600), (800,600) and
            // (800,0), which gives width 800 and height 600. The int casts drop any fractional
            // pixels.
            var width = (int)(screenSpaceCorners[2].x - screenSpaceCorners[1].x);
            var height = (int)(screenSpaceCorners[1].y - screenSpaceCorners[0].y);

            MonoLog.Log(MonoLogChannel.Core, string.Format("Try to take screenshot width: {0}; height: {1}", width, height));

            var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(screenSpaceCorners[0].x, screenSpaceCorners[0].y, width, height), 0, 0);
            tex.Apply();

            var bytes = tex.EncodeToPNG();
            // Only the encoded bytes are needed after this point, so the texture is destroyed to
            // free its memory.
            Destroy(tex);

            File.WriteAllBytes(screenShotPath, bytes);

            MonoLog.Log(MonoLogChannel.Core, string.Format("Screenshot saved at: {0}", screenShotPath));

            Result = screenShotPath;

            FinishCommand(true);
        }

        public class ParamsClass
        {
            public string ScreenshotName;
            public Camera TargetCamera;
            public bool SaveAllCameraScope;
            public Vector3[] CapturableRectCorners;

            public ParamsClass(string screenshotName, Camera targetCamera)
            {
                ScreenshotName = screenshotName;
                TargetCamera = targetCamera;
                SaveAllCameraScope = true;
            }

            public ParamsClass(string screenshotName, Camera targetCamera, Vector3[] capturableRectCorners)
            {
                ScreenshotName = screenshotName;
                TargetCamera = targetCamera;
                SaveAllCameraScope = false;

                CapturableRectCorners = capturableRectCorners;
            }
        }
    }
}
