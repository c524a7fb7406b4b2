/*
 * Base for states run on an EnemyController, with shortcuts to its view and model read through the
 * controller on each access.
 */
using SyroLio.Core;
using SyroLio.UI.Commands;
using Courage.Domain.Game;

namespace Courage.UI.Game.Characters.Enemies.BaseEnemy
{
	/// <summary>
	/// Команда для EnemyController
	/// </summary>
	public abstract class EnemyStateCommand<TInput, TResult> : StateCommandWithGetComponentController<EnemyController, TInput, TResult> 
    {
        protected EnemyView View { get { return Controller.View; } }
        protected EnemyModel Model { get { return Controller.Model; } }
     }
} 
