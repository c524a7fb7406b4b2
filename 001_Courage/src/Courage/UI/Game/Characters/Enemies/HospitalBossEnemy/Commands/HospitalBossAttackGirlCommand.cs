/*
 * Hospital boss attack command: the base BossAttackGirlCommand with SendingDamageDelay overridden
 * to 0.35.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using SyroLio.Core;

namespace Courage.UI.Game.Characters.Enemies.HospitalBossEnemy.Commands
{
    public class HospitalBossAttackGirlCommand : BossAttackGirlCommand
    {
        protected override float SendingDamageDelay
        {
            get
            {
                return 0.35f;
            }
        }
    }
}
