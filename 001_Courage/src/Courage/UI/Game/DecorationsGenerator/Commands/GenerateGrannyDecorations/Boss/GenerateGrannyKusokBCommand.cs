/*
 * Generates GrannyKusokB decorations moving rightward at exactly the KusokB depth anchor. The
 * command registers for X parallax on awake and unregisters when it releases resources. Each piece
 * is placed at KusokB z, given a position command that references the girl's camera mount, and
 * added to X parallax; DestroyObj reverses both. Once all objects are reported destroyed, a
 * delayed tween fades out the rightmost piece if the command is still running.
 */
using Courage.UI.Game.Commands;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
	public class GenerateGrannyKusokBCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
        #region Constructor
        public GenerateGrannyKusokBCommand() { }
		#endregion
        
        #region Override methods
        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);

            // The command uses the same z as its pieces, so the parallax controller handles the
            // command and its objects at one depth.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.GrannyKusokB.position.z);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            Courage.UI.Components.CSprite currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.GrannyKusokB);
            // Depth is fixed at the anchor, with no random tilt or scale.
            currObj.transform.SetPosZ(View.Depths2DContainer.GrannyKusokB.position.z);

            // The command is attached to the piece; DestroyObj later retrieves it with
            // GetComponent.
            SyroLio.Core.MonoCommand.ExecuteOn<IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand>(currObj.gameObject,
                                                                                                            new IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(currObj.gameObject,
                                                                                                                                                                                      Controller.Girl.View.CameraMount.gameObject,
                                                                                                                                                                                      false, true, true));
            View.ParallaxController.AddObjForXParallaxing(currObj.transform);
            return currObj;
        }

        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            // Undoes the setup from InstantiateNewObj.
            base.DestroyObj(obj);

            obj.GetComponent<IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
            View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        public override void FinishCommandOnAllObjsDestroyed()
        {
            base.FinishCommandOnAllObjsDestroyed();

            // Waits 25 seconds in scaled time, because ignoreTimeScale is false, before trying the
            // fade.
            DOVirtual.DelayedCall(25f, delegate
            {
                // Guards against the command having stopped, or there being no rightmost object,
                // by the time the delay ends.
                if (IsRunning && MostRightActiveObj != null)
                {
                    // Fades the rightmost piece's sprite alpha to 0 over 0.4 seconds.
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
                // Zero spacing, so pieces follow one another with no added gap.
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
                return 0.85f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get
            {
                // Identical to the top point of 0.85, so the vertical range has no width.
                return 0.85f;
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
