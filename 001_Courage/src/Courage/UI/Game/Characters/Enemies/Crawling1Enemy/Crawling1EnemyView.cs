/*
 * Gives the crawling enemy its look and animations. On awake it initializes the
 * WhiteColorController renderers, then gives them a random texture from TextureVariations. Both
 * the death and the move animation apply the repeating walk state.
 */
using Courage.UI.Game.Characters.Enemies.Crawling1Enemy.AnimationStates;
using Courage.UI.Game.Characters.Enemies.CommonEnemy;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.Crawling1Enemy
{
    public class Crawling1EnemyView : CommonEnemyView
    {
        public WhiteColorController WhiteColorController;
        public Texture[] TextureVariations;

        public Crawling1EnemyView()
        {
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            // Renderers are initialized first, and the random texture is then applied through
            // them.
            WhiteColorController.InitRenderers();
            SetRandomTextureForRenderers();
        }

        public void SetRandomTextureForRenderers()
        {
            if (TextureVariations != null)
            {
                // Unity's integer Random.Range excludes the upper bound, so with 4 textures the
                // index is 0 to 3.
                int randNum = Random.Range(0, TextureVariations.Length);
                WhiteColorController.SetMainMaterialTexture(TextureVariations[randNum]);
            }
        }

        public override StateCommand PlayDeathAnimation()
        {
            // Death plays the same walk animation state as movement.
            return AnimationStateMachine.ApplyState<Crawling1EnemyMoveAnimationState>();
        }

        public override StateCommand PlayMoveAnimation()
        {
            return AnimationStateMachine.ApplyState<Crawling1EnemyMoveAnimationState>();
        }
    }
}
