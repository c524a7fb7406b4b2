/*
 * An abstract base for girl commands that adds nothing to GirlStateCommand.
 */
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Girl.Commands
{
	public abstract class GirlCommand<TInput, TResult> : GirlStateCommand<TInput, TResult>
	{
		protected GirlCommand()
		{
		}
	}
}
