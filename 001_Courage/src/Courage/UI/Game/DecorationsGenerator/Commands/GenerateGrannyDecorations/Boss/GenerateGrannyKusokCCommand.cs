/*
 * Generates GrannyKusokC decorations to the right at the fixed KusokC depth, without random
 * transforms. Parallax registration of the command brackets its lifetime, from OnAwake to
 * OnReleaseResources. Each piece gets a camera-mount-relative position command and an X parallax
 * entry, and DestroyObj takes both away. After the base reports all objects destroyed, a 25 second
 * delayed fade hides the rightmost piece, provided the command is still running.
 */
using Courage.UI.Game.Commands;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
    public class GenerateGrannyKusokCCommand : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region Constructor
        public GenerateGrannyKusokCCommand() { }
        #endregion

        #region Override methods
        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);

            // Registers at the KusokC anchor depth, the same z given to every piece.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.GrannyKusokC.position.z);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.GrannyKusokC);
            // Places the piece exactly at the anchor depth; no rotation or scale variation is
            // applied.
            currObj.transform.SetPosZ(View.Depths2DContainer.GrannyKusokC.position.z);

            // The position command is added to the piece itself, so it can be terminated from
            // DestroyObj.
            SyroLio.Core.MonoCommand.ExecuteOn<IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand>(currObj.gameObject,
                                                                                                            new IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(currObj.gameObject,
                                                                                                                                                                                      Controller.Girl.View.CameraMount.gameObject,
                                                                                                                                                                                      false, true, true));
            View.ParallaxController.AddObjForXParallaxing(currObj.transform);
            return currObj;
        }

        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            // Terminates the attached command and removes the transform from X parallax.
            base.DestroyObj(obj);

            obj.GetComponent<IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
            View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        public override void FinishCommandOnAllObjsDestroyed()
        {
            base.FinishCommandOnAllObjsDestroyed();

            // The false flag ties the delay to scaled time, so Time.timeScale affects how long the
            // 25 seconds take.
            DOVirtual.DelayedCall(25f, delegate
            {
                // Skips the fade if the command stopped during the delay or no rightmost object is
                // left.
                if (IsRunning && MostRightActiveObj != null)
                {
                    // Alpha goes to 0 over 0.4 seconds.
                    MostRightActiveObj.SpriteRenderer.DOFade(0, 0.4f);
                }
            }, false);
        }
        #endregion

        #region Properties
        protected override float NextObjXOffset
        {
            get
            {
                // No additional gap between pieces.
                return 0f;
            }
        }

        protected override bool SpawnYPosByPercentagedDistance
        {
            get
            {
                return false;
            }
        }

        protected override float TopPointOfSpawningRange
        {
            get
            {
                return 1.44f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get
            {
                // Top and bottom both equal 1.44, so the pieces share one vertical value.
                return 1.44f;
            }
        }

        protected override Vector3 GenerationMovingVector
        {
            get
            {
                return Vector3.right;
            }
        }
        #endregion
    }
}
