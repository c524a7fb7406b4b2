/*
 * First app state. It sets up logging channels, touch input and screen sleep, then builds and
 * loads the app model and creates the app view. It also schedules the volume update before
 * finishing the command.
 */
using Courage.Commands;
using Courage.Sound.SoundManagers.GlobalSoundManager;
using DG.Tweening;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;

namespace Courage.States
{
    public sealed class AppInitializeState : AppState
    {
        private bool _downloadConfigsFromWeb;

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);

            MonoLog.Header = " Courage ";
            MonoLog.IsUseTimeFormat = true;

            MonoLog.Channels.Add(MonoLogChannel.Exceptions);
            MonoLog.Channels.Add(MonoLogChannel.Core);
            MonoLog.Channels.Add(MonoLogChannel.UI);
            MonoLog.Channels.Add(MonoLogChannel.Configs);
            MonoLog.Channels.Add(MonoLogChannel.Test);

            // NeverSleep keeps the device screen from dimming or locking while the app runs.
            Input.multiTouchEnabled = true;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // The model is loaded and applied before the view is created under this state's
            // object.
            Controller.ApplyModel(InitModel());
            Controller.View = PrefabFactory.CreateInstance<AppView>("AppView/AppView");
            Controller.View.transform.SetParent(transform, true);

            // Runs UpdateAppVolume once after 0.3 seconds. The false argument makes the delay
            // follow Time.timeScale.
            DOVirtual.DelayedCall(0.3f, GlobalSoundManager.Instance.UpdateAppVolume, false);
            _downloadConfigsFromWeb = true;

            _downloadConfigsFromWeb = false;
            if (_downloadConfigsFromWeb)
                MonoCommand.ExecuteOn<DownloadConfigsFromWebCommand>(gameObject)
                    .AsyncToken.AddResponder(new Responder<StateCommand>(OnDownloadConfigsFromWebCommandFinish));
            else
                FinishCommand(true);
        }

        private void OnDownloadConfigsFromWebCommandFinish(StateCommand obj)
        {
            FinishCommand(true);
        }

        /// <summary>
        /// Returns the model only after Load has run on it, so ApplyModel receives filled data.
        /// </summary>
        private AppModel InitModel()
        {
            var model = new AppModel();
            model.Load();
            return model;
        }
    }
}
