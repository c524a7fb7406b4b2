/*
 * Holds the game camera, its state machine, and the values the active camera state reads and
 * writes: the target orthographic size and the computed follow position. OnAwake must run before
 * any state is applied, because it creates the state machine and copies the camera's current
 * orthographic size into TargetOrtoSize. Camera must therefore be assigned before OnAwake.
 * Standard and boss framing are switched by raising events that the follow state subscribes to;
 * with no subscriber these calls do nothing.
 */
using UnityEngine; using System.Collections; using System.Collections.Generic;  
using SyroLio.Core;using SyroLio.UI;using SyroLio.UI.Commands;using Courage.UI.Game.Commands;using Courage.UI;using Courage.Domain;using UnityEngine.SceneManagement;using Courage.Domain.Game;using Courage.UI.Game;using Courage.UI.Game.Characters.Girl;using Courage.UI.Game.Characters.Enemies;using Random = UnityEngine.Random; using Courage.UI.Game.CCamera;using Courage.UI.Ads;using Courage.UI.Game.CCamera.States;
using System;
using Courage.UI.Game.CCamera.Components;


namespace Courage.UI.Game.CCamera
{
    /// <summary>
	/// Контроллер для игровой камеры (которую так же юзают как рекламная камера)
	/// </summary>
    public class CCameraController : MGComponent, IStateMachineContainer
	{
		public event System.Action OnApplyStandartSettingsEvent;
		public event System.Action OnApplyBossViewSettingsEvent;

		public Camera Camera;
		public Vector2 CameraTargetNullPosition;
		public float TargetOrtoSize;

		public StateMachine StateMachine { get; private set; }

		/// <summary>
		/// Implements IStateMachineContainer; a state finishing here triggers no follow-up.
		/// </summary>
		public void Next(StateCommand previousState)
		{
			//do nothing
		}

		public GameObject GameObject { get { return gameObject; } }

		protected override void OnAwake ()
		{
			base.OnAwake ();

            StateMachine = new StateMachine(this);

			TargetOrtoSize = Camera.orthographicSize;
		}

        public StateCommand ApplyFollowGirlState(CCameraFollowGirlState.ParamsClass param)
        {
			return StateMachine.ApplyStateIfNotApplied<CCameraFollowGirlState>(param);
        }

		public void ApplyStandartSettings()
		{
			if (OnApplyStandartSettingsEvent != null)
				OnApplyStandartSettingsEvent ();
		}

        public void ApplyBossViewSettings()
        {
            if (OnApplyBossViewSettingsEvent != null)
                OnApplyBossViewSettingsEvent();
        }
	}
}
