/*
 * Fetches the URL from its parameters in a coroutine and deserializes the response text as JSON
 * into TObject. It finishes on success and terminates on a network error or a null result,
 * reporting either outcome through the overridable hooks.
 */
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.Commands {
    public class DownloadObjectFromURLAsJsonCommand < TObject > : StateCommandWithGetComponentController < AppController,
        DownloadObjectFromURLAsJsonCommand < TObject > .ParamsClass, object > where TObject: class {
        public TObject DeserializedObject;
        WWW _www;

        protected override void OnAwake(object[] args) {
            base.OnAwake(args);
            MonoLog.Log(MonoLogChannel.Core, $"Starting downloading {typeof (TObject)} object from URL: {Params.Url}");
            StartCoroutine(DownloadCoroutine());
        }

        protected override void OnReleaseResources() {
            base.OnReleaseResources();
            // A request still in flight is disposed when the command is released early.
            if(_www != null && !_www.isDone) _www.Dispose();
        }

        System.Collections.IEnumerator DownloadCoroutine() {
            _www = new WWW(Params.Url);
            yield return _www;
            // All handling is skipped if the command stopped running while the request was
            // pending, such as after a cancel.
            if (IsRunning) {
                if (_www.isDone && _www.error == null) {
                    DeserializedObject = JSonSerializer.Deserialize < TObject > (_www.text);
                    // A response that deserializes to null counts as a failure, just like a
                    // network error.
                    if(DeserializedObject != null) {
                        OnDownloaded();
                        FinishCommand(true);
                    } else {
                        OnError();
                        Terminate(false);
                    }
                } else {
                    OnError();
                    Terminate(false);
                }
            }
        }

        protected virtual void OnDownloaded() {
            MonoLog.Log(MonoLogChannel.Core, $"SUCCES. Downloading {typeof (TObject)} object from URL: {Params.Url}");
        }

        protected virtual void OnError() {
            MonoLog.LogWarning(MonoLogChannel.Core, $"FAIL. Downloading {typeof (TObject)} object from URL: {Params.Url}");
        }

        public class ParamsClass {
            public readonly string Url;

            public ParamsClass(string url) {
                Url = url;
            }
        }
    }
}
