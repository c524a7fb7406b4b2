/*
 * Shares text, optionally with a PNG file, through Android's share chooser using Unity's Java
 * bridge. The whole share runs synchronously in OnAwake, which then finishes with success, so
 * whether the user actually shared is not reported. ParamsClass picks the mode: the one-argument
 * constructor shares plain text, and the two-argument one attaches the image file.
 */
using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI.Commands
{
    public class NativeShareCommand : StateCommand<NativeShareCommand.ParamsClass>
    {
        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            Share(Params.ShareMsgText, Params.ImageFilePath, string.Empty, string.Empty);

            this.FinishCommand(true);
        }

        private void Share(string shareText, string imagePath, string url, string subject = "")
        {
            var intentClass = new AndroidJavaClass("android.content.Intent");
            var intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            if (Params.UsePngImage)
            {
                var uriClass = new AndroidJavaClass("android.net.Uri");
                var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
                intentObject.Call<AndroidJavaObject>("setType", "image/png");
            }
            else
            {
                intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            }
            // The text extra is added in both modes, so an image share also carries the message
            // text.
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

            // The chooser has to be started from Unity's current Android activity.
            var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            // The subject becomes the chooser's title; OnAwake passes an empty string.
            var chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
            currentActivity.Call("startActivity", chooser);
        }

        public class ParamsClass
        {
            public readonly string ShareMsgText;
            public readonly bool UsePngImage = false;
            public readonly string ImageFilePath;

            public ParamsClass(string shareMsgText)
            {
                this.ShareMsgText = shareMsgText;
                this.ImageFilePath = string.Empty;
                this.UsePngImage = false;
            }

            public ParamsClass(string shareMsgText, string imageFilePath)
            {
                this.ShareMsgText = shareMsgText;
                this.ImageFilePath = imageFilePath;
                this.UsePngImage = true;
            }
        }
    }
}
