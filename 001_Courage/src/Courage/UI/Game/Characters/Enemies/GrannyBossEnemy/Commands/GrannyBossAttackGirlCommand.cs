/*
 * Keeps all of BossAttackGirlCommand's behavior and overrides only SendingDamageDelay, which
 * returns 1.07.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;

namespace Courage.UI.Game.Characters.Enemies.GrannyBossEnemy.Commands
{
    public class GrannyBossAttackGirlCommand : BossAttackGirlCommand
    {
        public GrannyBossAttackGirlCommand()
        {
        }

        protected override float SendingDamageDelay
        {
            get
            {
                return 1.07f;
            }
        }
    }
}
