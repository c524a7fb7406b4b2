/*
 * Burns away one puppet string by driving a "_Level" shader float from 0 to 1 on one material
 * instance shared by the string's renderers. A particle object is shown meanwhile. InitRenderers
 * must run before DissolveAmount has any effect.
 */
using System;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Courage.UI.Game.Characters.Enemies.PuppetBossEnemy.Components
{
    public class DissolvingStringController : MonoBehaviour
    {
        [SerializeField]
        private Renderer[] _renderers;
        
        /// <summary>
        /// Created in InitRenderers. Until then it is null, and setting DissolveAmount does
        /// nothing.
        /// </summary>
        private Material _mainMaterialInstance;
        
        [SerializeField]
        private GameObject _goParticles;

        public float DissolveAmount
        {
            set
            {
                if (_mainMaterialInstance != null)
                {
                    _mainMaterialInstance.SetFloat("_Level", value);
                }
            }
        }

        public void InitRenderers()
        {
            // Needs at least one renderer that has a material. Slot 0 of every renderer gets this
            // one instance, so a single SetFloat updates all of them.
            _mainMaterialInstance = new Material(_renderers[0].materials[0]);
            
            for (int i = 0; i < _renderers.Length; i++)
            {
                var materials = _renderers[i].materials;
                
                if (materials.Length > 0)
                {
                    materials[0] = _mainMaterialInstance;
                    _renderers[i].materials = materials;
                }
            }
        }

        public void ShowAndHideViewForCaching()
        {
            _goParticles.SetActive(true);
            _goParticles.SetActive(false);
        }

        public void StartFireAnimation()
        {
            // The dissolve runs from 0 to 1 over 4.4 s, while the particles stay on for 10 s,
            // outlasting it.
            DOTween.To(x => DissolveAmount = x, 0f, 1f, 4.4f);
            
            _goParticles.SetActive(true);
            DOVirtual.DelayedCall(10f, () => _goParticles.SetActive(false));
        }
    }
}
