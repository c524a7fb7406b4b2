/*
 * Lays GrannyKusokA decorations to the right at exactly the KusokA depth anchor, with no random
 * rotation, scale or depth. Like the blurry generators, each object gets a position command tied
 * to the girl's camera mount and an X parallax entry, and both are removed on destruction. When
 * the base signals that all objects are destroyed, the command schedules a delayed fade of the
 * rightmost remaining object. The fade runs only if the command is still running at that time.
 */
using Courage.UI.Game.Commands;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations.Boss
{
	public class GenerateGrannyKusokACommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		#region Constructor
		public GenerateGrannyKusokACommand() { }
		#endregion

		#region Override methods
        protected override void OnAwake(params object[] args)
        {
            base.OnAwake(args);

            // Both the command's parallax depth and each object's z use the KusokA anchor, so
            // every piece moves at the same parallax rate.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.GrannyKusokA.position.z);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        protected override Courage.UI.Components.CSprite InstantiateNewObj()
        {
            // No rotation or scaling is applied, unlike the blurry decorations, so pieces keep the
            // factory's transform apart from z.
            Courage.UI.Components.CSprite currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.GrannyKusokA);
            currObj.transform.SetPosZ(View.Depths2DContainer.GrannyKusokA.position.z);

            // The command lives on the piece's GameObject and is terminated from DestroyObj.
            SyroLio.Core.MonoCommand.ExecuteOn<IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand>(currObj.gameObject,
                                                                                                            new IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(currObj.gameObject,
                                                                                                                                                                                      Controller.Girl.View.CameraMount.gameObject,
                                                                                                                                                                                      false, true, true));
            View.ParallaxController.AddObjForXParallaxing(currObj.transform);
            return currObj;
        }

        protected override void DestroyObj(Courage.UI.Components.CSprite obj)
        {
            // Clears the position command and the X parallax entry added in InstantiateNewObj.
            base.DestroyObj(obj);

            obj.GetComponent<IndependentCommands.ChangeTargetPositionRelativelyToReferenceCommand>().Terminate(true);
            View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        public override void FinishCommandOnAllObjsDestroyed()
        {
            base.FinishCommandOnAllObjsDestroyed();

            // The false argument makes DOTween count the 25 second delay in scaled time, so a
            // lower Time.timeScale stretches the wait.
            DOVirtual.DelayedCall(25f, delegate
            {
                // The command may have stopped, or the rightmost object may be gone, during the
                // delay. In either case nothing is faded.
                if (IsRunning && MostRightActiveObj != null)
                {
                    // Tweens the sprite's alpha to 0 over 0.4 seconds.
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
                // No gap is added between consecutive pieces.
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
                return -0.1f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get
            {
                // Same as the top point, giving a single vertical value of -0.1.
                return -0.1f;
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
