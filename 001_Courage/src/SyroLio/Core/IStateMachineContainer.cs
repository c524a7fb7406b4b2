using UnityEngine;

namespace SyroLio.Core
{
    public interface IStateMachineContainer
    {
        GameObject GameObject { get; }

        /// <summary>
        /// Called when a state of a machine built on this container ends by itself.
        /// </summary>
        void Next(StateCommand previousState);
    }
}
