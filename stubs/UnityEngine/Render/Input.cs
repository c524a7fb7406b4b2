// Stand-in for Unity's Input, Touch and TouchPhase: one simulated finger.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool _active;
        static Vector2 _pos, _delta;
        static TouchPhase _phase;

        static Input()
        {
            Frames.EndOfFrame += Age;
        }

        public static bool multiTouchEnabled { get; set; } = true;
        // Stand-in: settable so a test can tilt the device.
        public static Vector3 acceleration { get; set; }

        public static int touchCount { get { return _active ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            return new Touch { fingerId = 0, position = _pos, phase = _phase };
        }

        // Stand-in: puts the finger down at screenPos, or moves it there if it is already down.
        public static void SimulateTouch(Vector2 screenPos)
        {
            if (!_active || _phase == TouchPhase.Ended)
            {
                _active = true;
                _phase = TouchPhase.Began;
                _delta = Vector2.zero;
            }
            else
            {
                _delta += screenPos - _pos;
                if (_phase != TouchPhase.Began) _phase = _delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary;
            }
            _pos = screenPos;
        }

        // Stand-in: lifts the finger; the next frame sees Ended, the one after no touch.
        public static void SimulateRelease()
        {
            if (!_active) return;
            _phase = TouchPhase.Ended;
        }

        static void Age()
        {
            if (_phase == TouchPhase.Ended) _active = false;
            _phase = TouchPhase.Stationary;
            _delta = Vector2.zero;
        }
    }
}
