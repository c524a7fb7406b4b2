/*
 * Lets a GameObject carry a public reference to an enemy controller.
 */
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.Components
{
    public class EnemyControllerProxy : MonoBehaviour
    {
        public EnemyController EnemyController;
    }
}
