/*
 * Owns the puppet's string materials and dissolving strings, and gives the puppet its own death
 * state and attack sound. On awake it builds one runtime copy of the strings material for all
 * string renderers, which the death state later fades. It then has each DissolvingStringController
 * set up its own dissolve material.
 */
using Courage.Sound.SoundManagers.GlobalSoundManager;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using Courage.UI.Game.Characters.Enemies.PuppetBossEnemy.AnimationStates;
using Courage.UI.Game.Characters.Enemies.PuppetBossEnemy.Components;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.PuppetBossEnemy
{
    public class PuppetBossEnemyView : BossEnemyView
    {
        [SerializeField]
        private Material _stringsMaterialReference;
        
        [HideInInspector]
        public Material StringsMaterial;

        public Renderer[] StringsRenderers;

        public DissolvingStringController[] DissolvingStrings;
        
        protected override void OnAwake()
        {
            base.OnAwake();

            // The single copy is assigned through sharedMaterials, so every strings renderer
            // points at the same instance and one fade reaches all of them. The referenced asset
            // itself is left unchanged. Each renderer needs at least one material slot.
            StringsMaterial = new Material(_stringsMaterialReference);
            
            foreach (var stringsRenderer in StringsRenderers)
            {
                var materials = stringsRenderer.sharedMaterials;
                materials[0] = StringsMaterial;
                stringsRenderer.sharedMaterials = materials;
            }

            foreach (var dissolvingString in DissolvingStrings)
            {
                dissolvingString.InitRenderers();
            }
        }

        public override void ShowAndHideViewsForCaching()
        {
            base.ShowAndHideViewsForCaching();

            foreach (var dissolvingString in DissolvingStrings)
            {
                dissolvingString.ShowAndHideViewForCaching();
            }
        }
        
        public override StateCommand PlayDeathAnimation()
        {
            return AnimationStateMachine.ApplyState<PuppetBossEnemyDeathAnimationState>();
        }

        public override StateCommand PlayAttackAnimation()
        {
            // The sound is scheduled 0.3 s ahead, before the base attack animation is played.
            DOVirtual.DelayedCall(0.3f, () =>
            {
                MonoSingleton<GlobalSoundManager>.Instance.PuppetAttack.Play();
            });
            
            return base.PlayAttackAnimation();
        }
    }
}
