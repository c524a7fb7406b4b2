/*
 * Creates and animates rat decorations for pipe groups. PipesGroupController picks a random subset
 * of its spawn points and asks the world attributes factory for rats there. RatController attaches
 * a cached eye sprite, and RatEyeController loops scale and fade tweens on that eye until it is
 * stopped or released.
 */
using Courage.UI.Components;
using Courage.UI.Game.Factories;
using DG.Tweening;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;
using System.Collections.Generic;
using Courage.Enums;
using Courage.Enums.Game.WorldDecorations;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateFishDecorations.Components
{
    public class PipesGroupController : MGComponent, IRectAreaHandler
    {
        #region Nested types

        #endregion

        #region Fields

        #endregion
        public CSprite CSprite;
        public RatSpawnPointsHolder RatSpawnPointsHolder;
        #region Properties

        public RectArea RectArea
        {
            get { return CSprite.RectArea; }
        }


        #endregion

        #region Methodss
        public void CreateRats()
        {
            List<Transform> rightSpawnPoints = new List<Transform>();
            foreach (var spawnPoint in RatSpawnPointsHolder.SpawnPoints)
            {
                // Integer Random.Range(0, 3) yields 0, 1 or 2, so each point is kept with a
                // one-in-three chance. The list can end up empty and is passed on as it is.
                if (Random.Range(0, 3) == 0)
                    rightSpawnPoints.Add(spawnPoint);
            }

            WorldAttributesFactory.Instance.CreateHospitalRatsDecorations(rightSpawnPoints);
        }
        #endregion
    }

    public class RatController : MonoBehaviour
    {
        [HideInInspector]
        public RatEyeController Eye;
        public Transform EyeSpawnPoint;
        public void CreateEye()
        {
            Eye = WorldAttributesFactory.Instance.CreateDecorationFromCache(EWorldAttributeType.RatEye).GetComponent<RatEyeController>();
            Eye.transform.localScale = Vector3.one;
            Eye.transform.eulerAngles = Vector3.zero;
            // Scale and rotation are reset first and the eye is parented with worldPositionStays
            // false, so it sits at the spawn point with unit local scale and no local rotation.
            Eye.transform.SetParent(EyeSpawnPoint, false);
            // Puts the eye 0.001 below the rat's Z, so the two sprites do not share a depth.
            Eye.transform.SetPosZ(transform.position.z - 0.001f);
            Eye.Init();
        }
    }

    public class RatEyeController : MGComponent
    {
        public SpriteRenderer Renderer;
        private DG.Tweening.Tweener _fadeTweener;
        private DG.Tweening.Tweener _scaleTweener;
        private float _defaultLocalScale;

        public void Init()
        {
            // The captured X scale is the base for every flicker step, so Init must run after the
            // scale has been set.
            _defaultLocalScale = transform.localScale.x;
            StartAnimation();
        }
        private void StartAnimation()
        {
            // One random factor from 0.8 to 1 drives both size and alpha: 0.9 shrinks the eye to
            // 90% of its base scale and fades it to alpha 0.9 over 0.1 to 0.2 seconds. Completion
            // of the fade starts the next step.
            float scale = UnityEngine.Random.Range(0.8f,1);
            float timeToAnimate = UnityEngine.Random.Range(0.1f, 0.2f);
            if (_scaleTweener != null && _scaleTweener.IsPlaying())
                _scaleTweener.Kill();
            _scaleTweener = transform.DOScale(_defaultLocalScale * scale,timeToAnimate).SetEase(Ease.InOutQuad);
            _fadeTweener = Renderer.DOFade(scale, timeToAnimate).SetEase(Ease.InOutQuad).
                        OnComplete(StartAnimation);
        }
        public void StopAnimation()
        {
            if (_scaleTweener != null)
                _scaleTweener.Kill();
            if (_fadeTweener != null)
                _fadeTweener.Kill();
        }
        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            StopAnimation();
        }
    }

    [System.Serializable]
    public class RatSpawnPointsHolder
    {
        public List<Transform>SpawnPoints;
    }
}
