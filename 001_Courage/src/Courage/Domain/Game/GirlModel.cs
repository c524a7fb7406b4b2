/*
 * Mutable stats of the player character (health, walking speed, flashlight radius, damage and time
 * alive), plus a fixed one-step duration constant.
 */
using SyroLio.Domain;

namespace Courage.Domain.Game
{
    public sealed class GirlModel: DomainObject
    {
        public const float kOneStepTimeDuration = 0.38f;
        
        public float Health;
        public float WalkingSpeed;
        public float FlashlightRadius;
        public float Damage;
        public float TimeOfLife;   

        /// <summary>
        /// Defaults are 3 health, 5 damage and zero time alive. CharactersStaticConfig builds its
        /// girl template with this constructor.
        /// </summary>
        public GirlModel()
        {
            Health = 3;
            WalkingSpeed = 0.219f;
            FlashlightRadius = 0.06f;
            Damage = 5;
            TimeOfLife = 0;
        }

        public GirlModel(float health, float walkingSpeed, float flashlightRadius, float damage, float timeOfLife)
        {
            Health = health;
            WalkingSpeed = walkingSpeed;
            FlashlightRadius = flashlightRadius;
            Damage = damage;
            TimeOfLife = timeOfLife;
        }
    }
}
