/*
 * Puppet boss attack command: the base BossAttackGirlCommand with SendingDamageDelay set to 0.3.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using SyroLio.Core;

namespace Courage.UI.Game.Characters.Enemies.PuppetBossEnemy.Commands
{
    public class PuppetBossAttackGirlCommand : BossAttackGirlCommand
    {
        protected override float SendingDamageDelay
        {
            get
            {
                return 0.3f;
            }
        }
    }
}
