/*
 * Spawns pipe groups on the wallpaper to the right of the camera, in three randomly chosen
 * variants. The next variant is picked after each spawn and read on the following one. Each group
 * is scaled, set just off the BloodyHands depth, given rats and put into XY parallax, while the
 * command itself is registered for X parallax at the BloodyHands depth. When the base reports all
 * objects destroyed, the rightmost group is faded out, with its rat eye animations stopped, if it
 * reaches more than 1 unit past the last created wallpaper edge.
 */
using System;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateGrannyDecorations
{
    public class GenerateFishPipesGroupOnWallpapersCommand : Courage.UI.Game.Commands.GameGenerateObjectsWithRectAreaOutOfRightBoundOfCameraCommand<GenerateFishDecorations.Components.PipesGroupController>
    {
        /// <summary>
        /// Three variants, mapped to WhallPipesGroup1, 2 and 3.
        /// </summary>
        public enum EObjType
        {
            T1,
            T2,
            T3,
        }

        protected override void OnAwake(object[] args)
        {
            base.OnAwake(args);

            // The command's parallax depth is the BloodyHands anchor, close to where its groups
            // are placed.
            View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, View.Depths2DContainer.BloodyHands.position.z);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
        }

        #region Abstract methods
        protected override GenerateFishDecorations.Components.PipesGroupController InstantiateNewObj()
        {
            GenerateFishDecorations.Components.PipesGroupController currObj;
            // The field starts at T1, so the first group is WhallPipesGroup1. The else branch
            // covers T3.
            if(_generateObjType == EObjType.T1)
            {
                currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateHospitalPipesGroupDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.WhallPipesGroup1);
            }
            else if(_generateObjType == EObjType.T2)
            {
                currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateHospitalPipesGroupDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.WhallPipesGroup2);
            }
            else
            {
                currObj = Singleton<Factories.WorldAttributesFactory>.Instance.CreateHospitalPipesGroupDecoration(Enums.Game.WorldDecorations.EWorldAttributeType.WhallPipesGroup3);
            }

            currObj.transform.localScale *= UnityEngine.Random.Range(0.9f, 1.1f);
            // Subtracts a tiny random amount, 0.0001 to 0.001, so each group's z sits just below
            // the BloodyHands anchor and groups rarely share an exact z.
            currObj.transform.SetPosZ(View.Depths2DContainer.BloodyHands.position.z - UnityEngine.Random.Range(0.0001f, 0.001f));

            currObj.CreateRats();
            // Groups use XY parallax, while the command is registered for X parallax.
            View.ParallaxController.AddObjForXYParallaxing(currObj.transform);
            return currObj;
        }

        protected override void DestroyObj(GenerateFishDecorations.Components.PipesGroupController obj)
        {
            // Unregisters the group from XY parallax, then destroys it, without calling the base
            // DestroyObj.
            View.ParallaxController.RemoveObjFromXYParallaxing(obj.transform);

            UnityEngine.Object.Destroy(obj.gameObject);
        }

        public override void FinishCommandOnAllObjsDestroyed()
        {
            // Unlike the Kusok generators, the check below runs at once, with no delay.
            base.FinishCommandOnAllObjsDestroyed();

            // Each link is checked for null before WorldRect is read.
            if (MostRightActiveObj != null && MostRightActiveObj.CSprite != null && MostRightActiveObj.CSprite.RectArea != null)
            {
                // The fade happens only when the group's right edge passes the last wallpaper edge
                // by more than 1. With the wallpaper edge at 50, xMax 51.5 fades the group and
                // xMax 50.8 keeps it.
                if(MostRightActiveObj.CSprite.RectArea.WorldRect.xMax > (View.LastCreatedWallpaperXEdge + 1f))
                {
                    //Fade out MostRightActiveObj
                    foreach (var currRatEye in MostRightActiveObj.gameObject.GetComponentsInChildren<Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components.RatEyeController>())
                    {
                        // Stops every rat eye animation under the group before its renderers fade.
                        currRatEye.StopAnimation();
                    }

                    foreach (var currCSpriteRenderer in MostRightActiveObj.gameObject.GetComponentsInChildren<SpriteRenderer>())
                    {
                        // Tweens the alpha of each child SpriteRenderer to 0 over 0.4 seconds.
                        currCSpriteRenderer.DOFade(0, 0.4f);
                    }
                }
            }
        }

        #endregion

        #region Properties

        protected override float NextObjXOffset
        {
            get
            {
                // A new gap of 0.4 to 0.9 is drawn for each group.
                return UnityEngine.Random.Range(0.4f, 0.9f);
            }
        }

        protected override float TopPointOfSpawningRange
        {
            get
            {
                return 0.9f;
            }
        }

        protected override float BotPointOfSpawningRange
        {
            get
            {
                // The vertical band runs from 0.3 up to 0.9, a wider spread than the other pipe
                // generators.
                return 0.3f;
            }
        }

        #endregion

        #region Protected methods
        protected override void OnObjectSpawned(GenerateFishDecorations.Components.PipesGroupController obj)
        {
            base.OnObjectSpawned(obj);

            // Selects the variant for the next group.
            _generateObjType = SyroLio.Utils.EnumUtils.Random<EObjType>();
        }
        #endregion

        #region Data
        /// <summary>
        /// The variant for the next spawn, set in OnObjectSpawned.
        /// </summary>
        private EObjType _generateObjType;
        #endregion
    }
}
