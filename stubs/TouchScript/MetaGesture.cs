// Stands in for TouchScript's MetaGesture: reports each touch of the UnityEngine.Input stand-in as it begins, moves and ends (full screen, no hit test).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>
    /// This stub carries no data, unlike TouchScript's event args, which carry the touch or pointer
    /// that began, moved or ended.
    /// </summary>
    public class MetaGestureEventArgs : EventArgs
    {
    }

    public class MetaGesture : MonoBehaviour
    {
        [field: NonSerialized]
        public event EventHandler<MetaGestureEventArgs> TouchBegan;

        [field: NonSerialized]
        public event EventHandler<MetaGestureEventArgs> TouchMoved;

        [field: NonSerialized]
        public event EventHandler<MetaGestureEventArgs> TouchEnded;

        [NonSerialized]
        readonly Dictionary<int, Vector2> _activeTouches = new Dictionary<int, Vector2>();

        [NonSerialized]
        Vector2 _lastPosition;

        // The centre of the touches held now, else where the last one was.
        public Vector2 ScreenPosition
        {
            get
            {
                if (_activeTouches.Count == 0)
                {
                    return _lastPosition;
                }
                var sum = Vector2.zero;
                foreach (var p in _activeTouches.Values)
                {
                    sum += p;
                }
                return sum / _activeTouches.Count;
            }
        }

        void Update()
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);
                int id = touch.fingerId;
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        _activeTouches[id] = touch.position;
                        TouchBegan?.Invoke(this, new MetaGestureEventArgs());
                        break;
                    case TouchPhase.Moved:
                        if (_activeTouches.ContainsKey(id))
                        {
                            _activeTouches[id] = touch.position;
                            TouchMoved?.Invoke(this, new MetaGestureEventArgs());
                        }
                        break;
                    case TouchPhase.Ended:
                        if (_activeTouches.Remove(id))
                        {
                            _lastPosition = touch.position;
                            TouchEnded?.Invoke(this, new MetaGestureEventArgs());
                        }
                        break;
                }
            }
        }
    }
}
