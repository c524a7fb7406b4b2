/*
 * Runs the app as a singleton that drives a state machine. Construction wires the machine and a
 * flow rule, and Init enters the initialize state. Each finished state command reports back
 * through Next, so the flow picks the following state. Whenever the machine changes and lands on
 * the ready state, the Ready event fires. The controller also observes the current model and
 * writes the sound, music and tutorial toggles into the saved settings.
 */
using System;
using SyroLio.Core;
using UnityEngine;
using System.Net;

namespace Courage {
	public sealed class AppController : MonoSingleton<AppController>, IObserver, IStateMachineContainer {
		public event Action Ready;
		StateMachine stateMachine;
		internal StateMachine StateMachine { get { return stateMachine; } private set { stateMachine = value; } }
		StateFlow _stateFlow;
		public AppView View;
		public bool DestroyCache = true;
		public AppController() {
			StateMachine = new StateMachine(this);
			StateMachine.Changed += OnStateChanged;
			_stateFlow = new StateFlow(this, StateMachine);
			// Registers one transition rule with the flow: after the initialize state the ready
			// state comes next, with the initialize state given again as the third type.
			_stateFlow.Add(new StateFlow.NextStatePair(typeof(Courage.States.AppInitializeState), typeof(Courage.States.AppReadyState), typeof(Courage.States.AppInitializeState)));
		}
		public bool IsReady { get { return StateMachine.State is Courage.States.AppReadyState; } }
		private bool IsHaveInternet {
			get {
				try {
					using (var client = new WebClient()) {
						using (var stream = client.OpenRead("http://www.google.com")) {
							return true;
						}
					}
				}
				catch {
					return false;
				}
			}
		}
		public void Next(StateCommand previousState) {
			_stateFlow.Next(previousState);
		}
		public GameObject GameObject { get { return base.gameObject; } }
		internal AppModel Model { get; private set; }
		public void OnObjectChanged(Observable observable) {
		}
		/// <summary>
		/// Ready is raised on every change that ends in the ready state, so re-entering that state
		/// raises it again; handlers attached later see nothing until the next such change.
		/// </summary>
		void OnStateChanged(StateMachine stateMachine) {
			if(IsReady) {
				if(Ready != null) Ready();
			}
		}
		protected override void Init() {
			base.Init();
			StateMachine.ApplyState < Courage.States.AppInitializeState > ();
		}
		protected override void OnReleaseResources() {
			base.OnReleaseResources();
			if(Model != null) Model.RemoveObserver(this);
		}
		/// <summary>
		/// Detaches from the previous model before attaching, so the controller stays registered
		/// with exactly one model and never twice.
		/// </summary>
		internal void ApplyModel(AppModel model) {
			if(Model != null) Model.RemoveObserver(this);
			Model = model;
			Model.AddObserver(this);
		}
		/// <summary>
		/// Each toggle saves right after setting its flag; sound and music also refresh the global
		/// volume so the change is heard at once.
		/// </summary>
		public void OnSoundBtnStateChanged(bool isOn) {
			AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.SoundOn = isOn;
			AppModel.Instance.SavableConfigs.Save();
			MonoSingleton < Courage.Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager > .Instance.UpdateAppVolume();
		}
		public void OnMusicBtnStateChanged(bool isOn) {
			AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.MusicOn = isOn;
			AppModel.Instance.SavableConfigs.Save();
			MonoSingleton < Courage.Sound.SoundManagers.GlobalSoundManager.GlobalSoundManager > .Instance.UpdateAppVolume();
		}
		public void OnTutorialBtnStateChanged(bool isOn) {
			AppModel.Instance.SavableConfigs.AppSettingsSavableConfig.TutorialsOn = isOn;
			AppModel.Instance.SavableConfigs.Save();
		}
	}
}
