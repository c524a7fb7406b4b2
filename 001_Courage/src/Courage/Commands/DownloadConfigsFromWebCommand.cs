/*
 * Starts the characters and game-settings config downloads side by side and finishes once both
 * succeed, storing each result in the model's static configs. A failed download is replaced by a
 * fresh one after one second, so retries go on until success or cancel. While it runs, the command
 * draws a wait label and a cancel button. Cancel stops the retries, terminates the pending
 * downloads and finishes the command anyway.
 */
using System.Collections.Generic;
using Courage.Configs;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.Commands {
    public class DownloadConfigsFromWebCommand : StateCommandWithGetComponentController < AppController, object[], object > {
        /// <summary>
        /// Downloads still outstanding; the command finishes when this list becomes empty.
        /// </summary>
        List<StateCommand> _downloadConfigsCommands;
        bool _performDownloadingConfigs = true;

        protected override void OnAwake(object[] args) {
            base.OnAwake(args);
            _downloadConfigsCommands = new List<StateCommand>();

            _downloadConfigsCommands.Add(ExecuteDownloadConfigCommand < DownloadCharactersStaticConfigCommand > ());
            _downloadConfigsCommands.Add(ExecuteDownloadConfigCommand < DownloadGameSettingsStaticConfigCommand > ());
        }

        StateCommand ExecuteDownloadConfigCommand < TDownloadConfigCommand > ()
            where TDownloadConfigCommand: StateCommand, new() {
            var downloadConfigCommand = MonoCommand.ExecuteOn < TDownloadConfigCommand > (gameObject);
            // The responder is typed on the concrete command, so the success callback receives
            // that command and can read its deserialized object.
            downloadConfigCommand.GetAsyncTokenAdapter < TDownloadConfigCommand > ().AddResponder(new Responder < TDownloadConfigCommand > (OnConfigDownloadSucces < TDownloadConfigCommand > , OnConfigDownloadFail < TDownloadConfigCommand > ));
            return downloadConfigCommand;
        }

        /// <summary>
        /// The command's type decides which config slot is filled; for example, a characters
        /// download sets CharactersStaticConfig, and the other slot is left untouched.
        /// </summary>
        void OnConfigDownloadSucces < TDownloadConfigCommand > (TDownloadConfigCommand obj) where TDownloadConfigCommand: StateCommand, new() {
            var charactersStaticConfigCmd = obj as DownloadCharactersStaticConfigCommand;
            if(charactersStaticConfigCmd != null) Controller.Model.StaticConfigs.CharactersStaticConfig = charactersStaticConfigCmd.DeserializedObject;
            var gameSettingsStaticConfigCmd = obj as DownloadGameSettingsStaticConfigCommand;
            if(gameSettingsStaticConfigCmd != null) Controller.Model.StaticConfigs.GameSettingsStaticConfig = gameSettingsStaticConfigCmd.DeserializedObject;
            _downloadConfigsCommands.Remove(obj);
            if(_downloadConfigsCommands.Count == 0) FinishCommand(true);
        }

        void OnConfigDownloadFail < TDownloadConfigCommand > (TDownloadConfigCommand obj) where TDownloadConfigCommand: StateCommand, new() {
            // The one-second delay spaces out the retries; the flag check stops a retry from
            // starting after cancel.
            DOVirtual.DelayedCall(1f, () => {
                if(_performDownloadingConfigs) {
                    _downloadConfigsCommands.Remove(obj);
                    _downloadConfigsCommands.Add(ExecuteDownloadConfigCommand < TDownloadConfigCommand > ());
                }
            });
        }

        void OnGUI() {
            GUI.Label(new Rect(10, 500, 600, 50), "Pls, wait... \n Downloading configs from dropbox.");
            if(GUI.Button(new Rect(10, 540, 100, 50), "CANCEL")) {
                MonoLog.Log(MonoLogChannel.Core, $"CANCELED. Downloading configs");
                _performDownloadingConfigs = false;
                foreach(var command in _downloadConfigsCommands) {
                    if(command != null) command.Terminate(false);
                }
                FinishCommand(true);
            }
        }
    }
}
