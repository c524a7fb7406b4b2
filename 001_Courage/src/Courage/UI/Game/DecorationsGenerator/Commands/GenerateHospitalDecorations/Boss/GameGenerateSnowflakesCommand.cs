/*
 * Two snowflake generators that differ only in the depth band their flakes use. Each flake that is
 * created gets a Z from GetDepth, a ChangeTargetPositionRelativelyToReferenceCommand tied to the
 * girl's camera mount, and registration for X parallax, and DestroyObj undoes the command and the
 * registration. Each command also registers itself for X parallax at the same depth in OnAwake and
 * unregisters in OnReleaseResources.
 */
using Courage.Enums;
using Courage.UI.Components;
using Courage.UI.Game.Commands;
using Courage.UI.Game.Factories;
using Courage.UI.IndependentCommands;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;
using Courage.Enums.Game.WorldDecorations;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
    public class GenerateFishSnowflakes1Command : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region Properties

        #region Logic

        /// <summary>
        /// Interpolates between the wallpaper Z plus 0.1 and the
        /// HospitalFarestDropCountersEdgeBehindStairs Z. With 10 and 5, a percentage of 0.31 gives
        /// 10.1 + (5 - 10.1) × 0.31 ≈ 8.52.
        /// </summary>
        private float GetDepth(float percentage)
        {
            var wallPaperViewPos = View.Depths2DContainer.Wallpapers.position;
            return Mathf.Lerp(wallPaperViewPos.z + 0.1f,
                View.Depths2DContainer.HospitalFarestDropCountersEdgeBehindStairs.position.z,
                percentage);
        } 

        protected override CSprite InstantiateNewObj()
        {
            var itemCSprite = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Snowflakes);

            // 0.31 must match the value used in OnAwake, so that the flakes and the command share
            // one parallax depth.
            itemCSprite.transform.SetPosZ(GetDepth(0.31f));

            MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(
                itemCSprite.gameObject,
                new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
                    itemCSprite.gameObject,
                    Controller.Girl.View.CameraMount.gameObject
                ));

            View.ParallaxController.AddObjForXParallaxing(itemCSprite.transform);

            return itemCSprite;
        }

        protected override void DestroyObj(CSprite obj)
        {
            base.DestroyObj(obj);

            // Every flake gets this command in InstantiateNewObj, so GetComponent finds it here;
            // the parallax removal matches the add.
            obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate();

            View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        /// <summary>
        /// Fixed spawning settings for the base generator; both commands use identical values.
        /// </summary>
        protected override float NextObjXOffset
        {
            get { return 0; }
        }

        protected override bool SpawnYPosByPercentagedDistance
        {
            get { return false; }
        }

        protected override float TopPointOfSpawningRange
        {
            get { return 1.4f; }
        }

        protected override float BotPointOfSpawningRange
        {
            get { return 1.4f; }
        }

        protected override Vector3 GenerationMovingVector
        {
            get { return Vector3.right; }
        }

        #endregion

        #endregion

        #region Methodss

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // base.OnAwake runs before registration, and the depth passed here is the one the
            // flakes receive.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.31f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            // Unregisters the command, so the parallax controller holds no reference to it after
            // release.
            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }        

        #endregion
    }

    public class GenerateFishSnowflakes2Command : GameGenerateDecorativeCSpriteObjectsCommand
    {
        #region Properties

        #region Logic

        private float GetDepth(float percentage)
        {
            var grannyKusokBPos = View.Depths2DContainer.GrannyKusokB.position;
            // With GrannyKusokB at Z 4 and GrannyKusokC at Z 2, a percentage of 0.5 gives the
            // midpoint 3.
            return Mathf.Lerp(grannyKusokBPos.z,
                View.Depths2DContainer.GrannyKusokC.position.z,
                percentage
                );
        }

        protected override CSprite InstantiateNewObj()
        {
            var itemCSprite = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Snowflakes);

            // Uses 0.5, the same percentage as OnAwake, for the same reason as in the first
            // command.
            itemCSprite.transform.SetPosZ(GetDepth(0.5f));

            MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(
                itemCSprite.gameObject,
                new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
                    itemCSprite.gameObject,
                    Controller.Girl.View.CameraMount.gameObject
                ));

            View.ParallaxController.AddObjForXParallaxing(itemCSprite.transform);

            return itemCSprite;
        }

        protected override void DestroyObj(CSprite obj)
        {
            base.DestroyObj(obj);

            obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate();

            View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
        }

        protected override float NextObjXOffset
        {
            get { return 0; }
        }

        protected override bool SpawnYPosByPercentagedDistance
        {
            get { return false; }
        }

        protected override float TopPointOfSpawningRange
        {
            get { return 1.4f; }
        }

        protected override float BotPointOfSpawningRange
        {
            get { return 1.4f; }
        }

        protected override Vector3 GenerationMovingVector
        {
            get { return Vector3.right; }
        }

        #endregion

        #endregion

        #region Methodss

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // Keep this percentage in step with InstantiateNewObj.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.5f));
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        #endregion
    }
}
