/*
 * Generic command base that gives each command an AsyncToken typed to its concrete subclass. On
 * finish it fires the token's response on success and its fault otherwise.
 */
namespace SyroLio.Core
{
    public abstract class MonoCommand<T> : MonoCommand where T : MonoCommand<T>, new()
    {
        public MonoCommand()
        {
            AsyncToken = new AsyncToken<T>((T)(object)this);
        }

        public AsyncToken<T> AsyncToken { get; private set; }

        protected override void OnFinishCommand(bool success = true)
        {
            if (success)
                AsyncToken.FireResponse();
            else
                AsyncToken.FireFault();
        }
    }
}
