/*
 * A common enemy's attack attempt. On start it sets Result to false and listens to the knifepoint
 * trigger. The first staying collider tagged "Girl" takes the model's damage, sets Result to true
 * and finishes the command.
 */
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.CommonEnemy.Commands
{
    public class CommonEnemyAttemptingToAttackCommand : CommonEnemyCommand<object[], bool>
    {
        #region Class Methods

        protected override void OnStart(params object[] args)
        {
            base.OnStart(args);
            
            Result = false;
            Controller.KnifepointTrigger2DProxy.OnCollider2DTriggerStay += AttackGirl;
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            
            Controller.KnifepointTrigger2DProxy.OnCollider2DTriggerStay -= AttackGirl;
        }

        private void AttackGirl(Collider2D obj)
        {
            // Guards against callbacks that arrive after finishing but before release removes the
            // listener, so damage is sent only once.
            if (!IsRunning)
            {
                return;
            }
            
            if (obj.gameObject.tag == "Girl")
            {
                Girl.GirlController girlController = obj.gameObject.GetComponent<Girl.GirlController>();
                girlController.RecieveDamage(Model.DamageToGirl, Controller);
                Result = true;
                FinishCommand();
            }
        }

        #endregion
    }
}
