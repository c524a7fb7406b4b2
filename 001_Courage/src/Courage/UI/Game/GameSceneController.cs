/*
 * Runs the game scene. On start it stores the launch parameters and hands control to a state
 * machine that begins in GameInitState. States and commands then switch gameplay phases through
 * the Apply methods, or run commands on the scene's GameObject through the Execute methods. A
 * static Instance, set during initialization, gives other code access to the view, model, girl,
 * boss and stairs and handrail generator commands. The controller also caches resources in two
 * parts, reloads the scene with or without a fade after stopping music, and tweens Time.timeScale.
 */
using Courage.Domain.Game;
using Courage.Enums.Game;
using Courage.Sound.SoundManagers.GlobalSoundManager;
using Courage.Triggers;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Girl;
using Courage.UI.Game.Commands;
using Courage.UI.Game.DecorationsGenerator.Commands.AllWorldsDecorations;
using Courage.UI.Game.Factories;
using Courage.UI.Game.InputController;
using Courage.UI.Game.States;
using DG.Tweening;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.Utils;
using UnityEngine;

namespace Courage.UI.Game
{
    [UISceneName("Game"), WaitForAppReadyTrigger]
    public sealed class GameSceneController : UISceneController, IStateMachineContainer
    {
        /// <summary>
        /// Launch parameters, read from the first element of the OnStart arguments; by default
        /// story text is off and the girl model is null.
        /// </summary>
        public class ParamsClass
        {
            public readonly EWorldType WorldType;
            public readonly bool ShowStoryText;
            public readonly GirlModel GirlModel;

            public ParamsClass(EWorldType worldType, bool showStoryText = false, GirlModel girlModel = null)
            {
                WorldType = worldType;
                ShowStoryText = showStoryText;
                GirlModel = girlModel;
            }
        }

        /// <summary>
        /// Each controller that initializes overwrites this, so after a reload it refers to the
        /// newest controller.
        /// </summary>
        public static GameSceneController Instance { get; private set; }

        public StateMachine StateMachine { get; private set; }
        public StateMachine DecorationsGeneratorStateMachine { get; private set; }

        public GameView View;
        public GameModel Model;

        public GameInputController InputController;

        [HideInInspector] public GirlController Girl;
        [HideInInspector] public BossEnemyController BossEnemy;

        [HideInInspector] public GameGenerateStairsCommand GameGenerateStairsCommand;
        [HideInInspector] public GameGenerateHandrailsCommand GameGenerateHandrailsCommand;

        public Tweener TimeScaleTweener;
        #region Gettters

        /// <summary>
        /// Intersects the stairs line, which runs through StairsCentralPoint along
        /// Model.MovingVector, with a vertical line through the girl's camera mount, giving the
        /// stairs point level with the mount.
        /// </summary>
        public Vector3 GirlPosOnStairs
        {
            get
            {
                Vector3 girlPosOnStairs;
                Math3d.LineLineIntersection(out girlPosOnStairs, View.StairsCentralPoint.position, Model.MovingVector, Girl.View.CameraMount.position, Vector3.down);

                return girlPosOnStairs;
            }
        }

        /// <summary>
        /// Same intersection, but the vertical line passes through where the camera is heading: the
        /// follow state's target mount position while following the girl, otherwise the camera's
        /// current position, with z taken from the girl.
        /// </summary>
        public Vector3 GirlImaginaryPosOnStairs
        {
            get
            {
                Vector3 girlPosOnStairs;
                Vector2 cameraTarget;

                if (View.CCameraController.StateMachine.State is Courage.UI.Game.CCamera.States.CCameraFollowGirlState)
                {
                    cameraTarget = ((Courage.UI.Game.CCamera.States.CCameraFollowGirlState)View.CCameraController.StateMachine.State).GetTargetMountPosByOffsets();
                }
                else
                {
                    // The implicit conversion to Vector2 drops z; the girl's z is put back when
                    // the point is passed to the intersection below.
                    cameraTarget = View.CCameraController.transform.position;
                }

                Math3d.LineLineIntersection(out girlPosOnStairs, View.StairsCentralPoint.position, Model.MovingVector, cameraTarget.ToVector3(Girl.transform.position.z), Vector3.down);

                return girlPosOnStairs;
            }
        }

        #endregion

        public void Next(StateCommand previousState)
        {

        }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        public ParamsClass Params { get; private set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            Instance = this;

            StateMachine = new StateMachine(this);
            DecorationsGeneratorStateMachine = new StateMachine(this);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Used when the scene starts without arguments: the Granny world, story text shown and
            // no girl model.
            OnStart(new object[] { new ParamsClass(EWorldType.Granny, true, null) });
        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);

            // Only args[0] is read and it must be a ParamsClass; an empty array throws
            // IndexOutOfRangeException and another type throws InvalidCastException.
            Params = (ParamsClass)args[0];

            // Gameplay starts in GameInitState; later phases are entered through the Apply methods
            // below.
            StateMachine.ApplyState<GameInitState>();
        }

        /// <summary>
        /// Caches only the story-text resources; everything else is cached by
        /// CacheResourcesForWorldTypePart2.
        /// </summary>
        public void CacheResourcesForWorldTypePart1(EWorldType worldType)
        {
            Singleton<GenericFactory>.Instance.CreateGameSceneResourcesCache_StoryTextOnly();
        }

        /// <summary>
        /// Caches the world attributes and characters for worldType, then the remaining scene
        /// resources and all global sound resources.
        /// </summary>
        public void CacheResourcesForWorldTypePart2(EWorldType worldType)
        {
            Singleton<WorldAttributesFactory>.Instance.CreateResourcesCacheForWorldType(worldType);
            Singleton<CharactersFactory>.Instance.CreateResourcesCacheForWorldType(worldType);

            Singleton<GenericFactory>.Instance.CreateGameSceneResourcesCache_AllWithoutStoryText();

            MonoSingleton<GlobalSoundManager>.Instance.CreateAllResourcesCache();
        }

        /// <summary>
        /// Each Apply method switches the gameplay StateMachine, not the decorations one, to the
        /// given state with its params, and returns the StateCommand that ApplyState yields.
        /// </summary>
        public StateCommand ApplyGamePlayVsEnemiesState(GamePlayVsEnemiesState.ParamsClass commandParams)
        {
            return StateMachine.ApplyState<GamePlayVsEnemiesState>(commandParams);
        }

        public StateCommand ApplyGamePlayVsBossState(GamePlayVsBossState.ParamsClass commandParams)
        {
            return StateMachine.ApplyState<GamePlayVsBossState>(commandParams);
        }

        public StateCommand ApplyGameOverState(GameOverState.ParamsClass commandParams)
        {
            return StateMachine.ApplyState<GameOverState>(commandParams);
        }

        /// <summary>
        /// Execute methods run a MonoCommand on the scene's own GameObject instead of replacing the
        /// current gameplay state.
        /// </summary>
        public GameShowStoryTextCommand ExecuteGameShowStoryTextCommand(GameShowStoryTextCommand.ParamsClass commandParams)
        {
            return MonoCommand.ExecuteOn<GameShowStoryTextCommand>(gameObject, commandParams);
        }

        public StateCommand ExecuteGamePauseCommand()
        {
            return MonoCommand.ExecuteOn<GamePauseCommand>(gameObject);
        }

        public StateCommand ExecuteGameTutorialCommand(GameTutorialCommand.ParamsClass commandParams)
        {
            return MonoCommand.ExecuteOn<GameTutorialCommand>(gameObject, commandParams);
        }

        /// <summary>
        /// Stops music, fades to black, and after the fade completes stops music again, runs the
        /// optional callback and reloads, so the callback's work happens before the new scene
        /// loads.
        /// </summary>
        public void AnimatedReloadScene(ParamsClass sceneParams, System.Action OnBeforeReloadCallback = null)
        {
            View.StopMusic();
            AppView.Instance.AnimatedShowBlackForegroundFader().OnComplete(()=> 
            {
                View.StopMusic();
                // SafeInvoke is used because the callback defaults to null.
                ActionUtils.SafeInvoke(OnBeforeReloadCallback);
                ReloadScene(sceneParams);
            });
        }

        public void InstantlyReloadScene(ParamsClass sceneParams)
        {
            View.StopMusic();
            ReloadScene(sceneParams);
        }

        void ReloadScene(ParamsClass sceneParams)
        {
            // Loads this same scene type again and passes sceneParams on to the load.
            LoadScene<GameSceneController>(sceneParams);
        }

        public void OnBtnPauseClick_Handler()
        {
            ExecuteGamePauseCommand();
        }

        /// <summary>
        /// Replaces any running time-scale tween, then tweens Time.timeScale from startValue to
        /// endValue over time seconds. SetUpdate(true) runs the tween on unscaled time, so it keeps
        /// going even when timeScale reaches 0; for example, (1, 0, 0.5f) stops the game in half a
        /// real second.
        /// </summary>
        public Tweener AnimatedChangeTimeScale(float startValue, float endValue, float time)
        {
            if (TimeScaleTweener != null && TimeScaleTweener.IsPlaying())
            {
                // Kill(false) stops the old tween without jumping to its end value, so timeScale
                // stays where it was until the new tween applies startValue.
                TimeScaleTweener.Kill(false);
            }
            TimeScaleTweener = DOTween.To(
                    (x) => { Time.timeScale = x; },
                    startValue, endValue, time
                ).SetUpdate(true);

            return TimeScaleTweener;
        }

        /// <summary>
        /// Outlines the rect with yellow debug lines that last one frame.
        /// </summary>
        public static void DrawRectForTest(Rect rect)
        {
            Debug.DrawLine(new Vector2(rect.xMin, rect.yMax), new Vector2(rect.xMin, rect.yMin), Color.yellow);
            Debug.DrawLine(new Vector2(rect.xMax, rect.yMin), new Vector2(rect.xMax, rect.yMax), Color.yellow);
            Debug.DrawLine(new Vector2(rect.xMin, rect.yMin), new Vector2(rect.xMax, rect.yMin), Color.yellow);
            Debug.DrawLine(new Vector2(rect.xMin, rect.yMax), new Vector2(rect.xMax, rect.yMax), Color.yellow);
        }
    }
}
