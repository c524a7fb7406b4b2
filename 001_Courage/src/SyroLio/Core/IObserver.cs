/*
 * Observer contracts: IObservable adds and removes IObserver instances, and OnObjectChanged on
 * each observer receives an Observable.
 */
namespace SyroLio.Core
{
    public interface IObserver
    {
        void OnObjectChanged(Observable observable);
    }

    public interface IObservable
    {
        void AddObserver(IObserver observer);

        void RemoveObserver(IObserver observer);
    }
}
