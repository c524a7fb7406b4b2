/*
 * Shows the flying enemy and drives its damage whiteness and animations. On awake it initializes
 * the renderers and picks a random texture. Damage raises the white amount by damage over
 * MaxHealth, and RecoverDamage, called each update by the common states, lowers it over time. It
 * maps the attack, death and move animations to their flying states.
 */
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using Courage.UI.Game.Characters.Enemies.Flying1Enemy.AnimationStates;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.Flying1Enemy
{
    public class Flying1EnemyView : CommonEnemyView
    {
        public WhiteColorController WhiteColorController;
        public Texture[] TextureVariations;

        public Flying1EnemyView()
        {
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            WhiteColorController.InitRenderers();
            SetRandomTextureForRenderers();
        }

        public override void ApplyDamage(float damage)
        {
            // Example with MaxHealth 10 and Amount 0.5: damage 1 gives 0.6, which is applied.
            // Damage 3 gives 0.8, which is not below 0.7, so Amount stays 0.5 instead of moving
            // partway.
            var newValue = WhiteColorController.Amount + damage / Model.MaxHealth;
            if (newValue < 0.7f)
            {
                WhiteColorController.Amount = newValue;
            }
        }

        public override void RecoverDamage()
        {
            // Lowers Amount by 2 / MaxHealth per second; with MaxHealth 10 that is 0.2 per second.
            WhiteColorController.Amount -= 2 * Time.deltaTime / Model.MaxHealth;
        }

        public void SetRandomTextureForRenderers()
        {
            if (TextureVariations != null)
            {
                // Unity's integer Random.Range excludes the upper bound, so the index stays within
                // the array.
                int randNum = Random.Range(0, TextureVariations.Length);
                WhiteColorController.SetMainMaterialTexture(TextureVariations[randNum]);
            }
        }

        public override StateCommand PlayAttackAnimation()
        {
            return AnimationStateMachine.ApplyState<Flying1EnemyAttackAnimationState>();
        }

        public override StateCommand PlayDeathAnimation()
        {
            return AnimationStateMachine.ApplyState<Flying1EnemyDeathAnimationState>();
        }

        public override StateCommand PlayMoveAnimation()
        {
            return AnimationStateMachine.ApplyState<Flying1EnemyMoveAnimationState>();
        }
    }
}
