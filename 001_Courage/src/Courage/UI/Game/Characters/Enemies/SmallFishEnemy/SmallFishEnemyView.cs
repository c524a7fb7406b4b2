/*
 * Shows damage as whiteness, eases the fish's rotation each frame toward VectorDirectionToLookAt,
 * and scales the fish in on spawn. ApplyDamage and RecoverDamage both change
 * WhiteColorController.Amount in fractions of MaxHealth.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using Courage.UI.Game.Characters.Enemies.SmallFishEnemy.AnimationStates;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.SmallFishEnemy
{
    public class SmallFishEnemyView : CommonEnemyView
    {
        private Tweener _scaleTweener;

        [HideInInspector]
        public Vector3 VectorDirectionToLookAt;

        [HideInInspector]
        public Vector3 DefaultVectorDirectionToLookAt = Vector3.right;
        
        public WhiteColorController WhiteColorController;
        
        public SpriteRenderer Shining;
        
        protected override void OnAwake()
        {
            base.OnAwake();
            
            WhiteColorController.InitRenderers();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            LookAtVectorDirection();
        }

        public override void ApplyDamage(float damage)
        {
            // With MaxHealth 10, a hit of 2 adds 0.2 whiteness.
            WhiteColorController.Amount += damage / Model.MaxHealth;
        }

        public override void RecoverDamage()
        {
            // If called every frame, this removes whiteness at a rate of 2 health units per
            // second. With MaxHealth 10 that is 0.2 per second.
            WhiteColorController.Amount -= 2f * Time.deltaTime / Model.MaxHealth;
        }

        private void LookAtVectorDirection()
        {
            // Keeps the fish's forward axis and takes as up the axis perpendicular to both forward
            // and the wanted direction. The Lerp factor of 2·deltaTime closes about 3% of the gap
            // per frame at 60 fps.
            var lookRotation = Quaternion.LookRotation(transform.forward, Vector3.Cross(transform.forward, VectorDirectionToLookAt));
            transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, 2f*Time.deltaTime);
        }

        public override StateCommand PlayMoveAnimation()
        {
            return AnimationStateMachine.ApplyState<SmallFishEnemyMoveAnimationState>();
        }

        public override StateCommand PlayDeathAnimation()
        {
            return AnimationStateMachine.ApplyState<SmallFishEnemyDeathAnimationState>();
        }

        public void PlaySpawnAnimation()
        {
            // Grows from 0.001 to full size over 1 s. The tween is kept so that DestroyTweeners
            // can stop it.
            transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            _scaleTweener = transform.DOScale(1f, 1f);
        }

        public void DestroyTweeners()
        {
            if (_scaleTweener != null)
            {
                _scaleTweener.Kill(false);
            }
        }
    }
}
