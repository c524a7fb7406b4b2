/*
 * Serializable base whose observers are notified each time it is marked changed. SetChanged sets
 * IsChanged and calls every registered observer, and Commit clears the flag. Observers are not
 * serialized, so a deserialized object starts with none until AddObserver runs again. Clear
 * removes all observers and leaves IsChanged as it is.
 */
using SyroLio.Data.Serialization;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SyroLio.Core
{
    [Serializable]
    public abstract class Observable : BinarySerializableObject, IObservable
    {
        /// <summary>
        /// Created only on first AddObserver, so it stays null until then and after
        /// deserialization.
        /// </summary>
        [NonSerialized]
        private List<IObserver> _observers;

        public Observable()
            : base() { }

        public Observable(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        [XmlIgnore]
        public bool IsChanged { get; private set; }

        public void SetChanged()
        {
            IsChanged = true;

            if (_observers != null)
            {
                // The loop walks from the end, so an observer that removes itself during its
                // callback does not shift the entries still to be visited.
                for (int i = _observers.Count - 1; i >= 0; i--)
                {
                    _observers[i].OnObjectChanged(this);
                }
            }
        }

        public void Commit()
        {
            IsChanged = false;
        }

        public void SetChangedAndCommit()
        {
            // Observers run while IsChanged is still true; it reads false once this method
            // returns.
            SetChanged();
            Commit();
        }

        public void AddObserver(IObserver observer)
        {
            if (_observers == null)
            {
                _observers = new List<IObserver>();
            }
            // The same observer can be added twice, and it is then notified twice.
            _observers.Add(observer);
        }

        public void RemoveObserver(IObserver observer)
        {
            if (_observers == null)
            {
                return;
            }
            _observers.Remove(observer);
        }

        public void Clear()
        {
            if (_observers != null)
            {
                _observers.Clear();
            }
        }
    }
}
