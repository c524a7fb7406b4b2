/*
 * Mutable stats for one enemy: type, display name, current and maximum health, moving speed,
 * damage dealt to the girl and an attack-speed range.
 */
using SyroLio.Domain;
using Courage.Enums.Game.Characters;

namespace Courage.Domain.Game
{
    public class EnemyModel : DomainObject
    {
        public EEnemyType Type;
        public string Name;
        public float Health;
        public float MaxHealth;
        public float MoovingSpeed;
        public float DamageToGirl;
        public float AttackSpeedRandFrom;
        public float AttackSpeedRandTo;

        /// <summary>
        /// Starts an enemy at full health by passing maxHealth twice. For example, maxHealth 3
        /// gives Health 3 and MaxHealth 3.
        /// </summary>
        public EnemyModel(EEnemyType type, string name, float maxHealth, float moovingSpeed, float damageToGirl, float attackSpeedRandFrom, float attackSpeedRandTo) : this(type, name, maxHealth, maxHealth, moovingSpeed, damageToGirl, attackSpeedRandFrom, attackSpeedRandTo) { }

        /// <summary>
        /// Copies each argument as given, which lets a caller start an enemy below full health.
        /// </summary>
        public EnemyModel(EEnemyType type, string name, float health, float maxHealth, float moovingSpeed, float damageToGirl, float attackSpeedRandFrom, float attackSpeedRandTo)
        {
            Type = type;
            Name = name;
            Health = health;
            MaxHealth = maxHealth;
            MoovingSpeed = moovingSpeed;
            DamageToGirl = damageToGirl;
            AttackSpeedRandFrom = attackSpeedRandFrom;
            AttackSpeedRandTo = attackSpeedRandTo;
        }
    }
}
