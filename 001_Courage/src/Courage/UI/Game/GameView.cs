/*
 * Presentation side of the game scene. It holds the HUD widgets, the camera, the parallax and the
 * scene anchor points, tracks the far x edge of the last created wallpaper, and sequences music
 * through the global sound manager. The music methods pair DOKill with a DOFade on unscaled time,
 * so a new fade replaces an old one and pausing time does not stall it. The one-hit-left theme
 * takes over from the level and world music and hands back just before it ends through a stored
 * delayed call. While that call is pending, the game-start and boss music methods do nothing, and
 * StopMusic cancels it.
 */
using Courage.UI.Game.CCamera;
using Courage.UI.Game.CCamera.Components;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.HUD.Components;
using SyroLio.UI;
using SyroLio.Utils;
using UnityEngine;
using UnityEngine.UI;
using System;
using Courage.Sound.SoundManagers.GlobalSoundManager;
using SyroLio.Core;
using DG.Tweening;
using Courage.UI.Game.Components;

namespace Courage.UI.Game
{
    public sealed class GameView : MGComponentWithModel<GameModel>
    {
        public HeartCellController[] UIHearts;
        public Button BtnPause;
        public LevelProgressIndicatorController LevelProgressIndicatorController;
        public BossHealthBarController BossHealthBarController;

        public CCameraController CCameraController;
        public ParallaxController ParallaxController;

        /// <summary>
        /// Marker whose x is the far edge of the last created wallpaper; it is read and moved
        /// through LastCreatedWallpaperXEdge.
        /// </summary>
        public GameObject GoLastCreatedWallpaperXEdge;
        public Transform StartPointOfMovingVector;
        public Transform EndPointOfMovingVector;
        public Transform StairsCentralPoint;
        public Depths2DContainer Depths2DContainer;

        /// <summary>
        /// Hidden from the Inspector; it must be assigned before the vignette fade methods run.
        /// </summary>
        [HideInInspector] public SpriteRenderer DefaultForegroundVignette;

        public GameObject GoStoryTextsContainer;


        public Camera MainCamera { get { return CCameraController.Camera; } }
        public Rect MainCameraRect { get { return MainCamera.GetWorldCameraRect(); } }

        /// <summary>
        /// Reads and moves the marker along x only; y and z are kept.
        /// </summary>
        public float LastCreatedWallpaperXEdge
        {
            get { return GoLastCreatedWallpaperXEdge.transform.position.x; }
            set { GoLastCreatedWallpaperXEdge.transform.SetPosX(value); }
        }

        /// <summary>
        /// The larger of the camera's right edge and the wallpaper edge: with camera xMax 12, an
        /// edge at 9 gives 12 and an edge at 15 gives 15.
        /// </summary>
        public float MainCameraXMaxOrFarestWallpaperXMax
        {
            get
            {
                return Mathf.Max(MainCameraRect.xMax, LastCreatedWallpaperXEdge);
            }
        }

        /// <summary>
        /// Delayed call that hands music back from the one-hit-left theme; while it plays, the
        /// game-start and boss music methods return early.
        /// </summary>
        Tween _onOneHitLeftMusicEndDelayedCall;

        protected override void OnAwake()
        {
            base.OnAwake();

            // Starting the edge at the camera's left side makes
            // MainCameraXMaxOrFarestWallpaperXMax equal the camera's right edge at first.
            LastCreatedWallpaperXEdge = MainCameraRect.xMin;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // Green debug line at the wallpaper edge, from y -100 to 100, redrawn each frame.
            Debug.DrawLine(new Vector2(LastCreatedWallpaperXEdge, 100f), new Vector2(LastCreatedWallpaperXEdge, -100f), Color.green);
        }

        protected override void OnModelChanged(GameModel model)
        {

        }

        public void AnimatedShowDefaultForegroundVignette()
        {
            // Without SetUpdate, this 6 s fade follows Time.timeScale, unlike the music fades.
            DefaultForegroundVignette.DOFade(1f, 6f);
        }

        public void AnimatedHideDefaultForegroundVignette()
        {
            DefaultForegroundVignette.DOFade(0f, 6f);
        }

        /// <summary>
        /// Starts the level music and fades it to default volume, starts the world's regular music,
        /// fades the one-hit-left theme out, then plays one of two voice lines with equal chance.
        /// </summary>
        public void PlayMusicOnGameInit()
        {
            MonoSingleton<GlobalSoundManager>.Instance.LevelMusic.Play();
            // DOKill right after Play cancels any fade left from StopMusic, whose OnComplete would
            // otherwise stop the clip that has just started.
            MonoSingleton<GlobalSoundManager>.Instance.LevelMusic.DOKill();
            MonoSingleton<GlobalSoundManager>.Instance.LevelMusic.DOFade(MonoSingleton<GlobalSoundManager>.Instance.LevelMusicDefaultVolume, .4f).SetUpdate(true);

            MonoSingleton<GlobalSoundManager>.Instance.PlayMusic(false, Model.CurrentWorldType);

            MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusic.DOKill();
            MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusic.DOFade(0f, .4f).SetUpdate(true);

			// With ints the upper bound is excluded, so the result is 0 or 1.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				MonoSingleton<GlobalSoundManager>.Instance.LetsGo.Play();
			}
			else
			{
				MonoSingleton<GlobalSoundManager>.Instance.Mom.Play();
			}
        }

        /// <summary>
        /// Switches from boss music back to the world's regular music, unless a one-hit-left
        /// handback is pending; in that case the handback picks the music.
        /// </summary>
        public void PlayMusicOnGameStart()
        {
            if (_onOneHitLeftMusicEndDelayedCall != null && _onOneHitLeftMusicEndDelayedCall.IsPlaying())
            {
                return;
            }

            MonoSingleton<GlobalSoundManager>.Instance.StopAllBosesMusic();
            MonoSingleton<GlobalSoundManager>.Instance.PlayMusic(false, Model.CurrentWorldType);
        }

        /// <summary>
        /// Switches to the world's boss music, unless a one-hit-left handback is pending.
        /// </summary>
        public void PlayMusicOnBossAppear()
        {
            if (_onOneHitLeftMusicEndDelayedCall != null && _onOneHitLeftMusicEndDelayedCall.IsPlaying())
            {
                return;
            }

            MonoSingleton<GlobalSoundManager>.Instance.StopMusic();

            MonoSingleton<GlobalSoundManager>.Instance.PlayMusic(true, Model.CurrentWorldType);
        }

        /// <summary>
        /// Fades the level music out over 1.5 s and then stops it, stops world music, and fades the
        /// one-hit-left theme and goblin chanting out over 0.4 s. It also cancels a pending
        /// handback so that the handback cannot restart music afterwards.
        /// </summary>
        public void StopMusic()
        {
            MonoSingleton<GlobalSoundManager>.Instance.LevelMusic.DOKill();
            MonoSingleton<GlobalSoundManager>.Instance.LevelMusic.DOFade(0f, 1.5f).SetUpdate(true).OnComplete(MonoSingleton<GlobalSoundManager>.Instance.LevelMusic.Stop);

            MonoSingleton<GlobalSoundManager>.Instance.StopMusic();


            MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusic.DOKill();
            MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusic.DOFade(0f, .4f).SetUpdate(true);

            if (_onOneHitLeftMusicEndDelayedCall != null && _onOneHitLeftMusicEndDelayedCall.IsPlaying())
            {
                _onOneHitLeftMusicEndDelayedCall.Kill();
            }

            MonoSingleton<GlobalSoundManager>.Instance.GoblinsChanting.DOKill();
            MonoSingleton<GlobalSoundManager>.Instance.GoblinsChanting.DOFade(0f, .4f).SetUpdate(true).OnComplete(MonoSingleton<GlobalSoundManager>.Instance.GoblinsChanting.Stop);
        }

        /// <summary>
        /// Raises the theme to default volume in 0.2 s, fades the level music to zero in 0.5 s
        /// without stopping it, and stops world music; controller is read later to choose boss or
        /// regular music on handback.
        /// </summary>
        public void PlayOneHitLeftMusic(GameSceneController controller)
        {
            MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusic.DOKill();
            MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusic.DOFade(MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusicDefaultVolume, .2f).SetUpdate(true);

            MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusic.Play();

            MonoSingleton<GlobalSoundManager>.Instance.LevelMusic.DOKill();
            MonoSingleton<GlobalSoundManager>.Instance.LevelMusic.DOFade(0f, .5f).SetUpdate(true);

            MonoSingleton<GlobalSoundManager>.Instance.StopMusic();

            // Fires 1 s before the theme ends, so its 1 s fade-out overlaps the return of the
            // level music; for a 5 s clip the callback fires at 4 s. A clip shorter than 1 s gives
            // a negative delay. A callback left from an earlier start is killed first.
            if (_onOneHitLeftMusicEndDelayedCall != null && _onOneHitLeftMusicEndDelayedCall.IsPlaying())
            {
                _onOneHitLeftMusicEndDelayedCall.Kill();
            }
            // The final false makes the delay follow Time.timeScale, so slowing or pausing time
            // also postpones the handback.
            _onOneHitLeftMusicEndDelayedCall = DOVirtual.DelayedCall(MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusic.clip.length - 1f, () =>
            {
                MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusic.DOKill();
                MonoSingleton<GlobalSoundManager>.Instance.OneHitLeftMusic.DOFade(0f, 1f).SetUpdate(true);

                MonoSingleton<GlobalSoundManager>.Instance.LevelMusic.DOKill();
                MonoSingleton<GlobalSoundManager>.Instance.LevelMusic.DOFade(MonoSingleton<GlobalSoundManager>.Instance.LevelMusicDefaultVolume, 1f).SetUpdate(true);

                // With no current state the handback uses regular music; otherwise it uses boss
                // music only when the gameplay machine is in GamePlayVsBossState.
                if (controller.StateMachine.State != null)
                {
                    MonoSingleton<GlobalSoundManager>.Instance.PlayMusic(controller.StateMachine.State is Courage.UI.Game.States.GamePlayVsBossState, Model.CurrentWorldType);
                }
                else
                {
                    MonoSingleton<GlobalSoundManager>.Instance.PlayMusic(false, Model.CurrentWorldType);
                }
            }, false);
        }
    }
}
