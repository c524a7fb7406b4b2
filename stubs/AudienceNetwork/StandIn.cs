// Stand-in only (no SDK counterpart): the ad stand-in's frame-delayed dispatch and the switches tests use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    public static class StandIn
    {
        static readonly List<KeyValuePair<int, Action>> _pending = new List<KeyValuePair<int, Action>>();
        static int _failNextLoads;
        static int _lastFrame;

        // Interstitials shown so far.
        public static int Shown { get; internal set; }

        // The next n ad loads answer with InterstitialAdDidFailWithError; later ones succeed.
        public static void FailNextLoads(int n)
        {
            _failNextLoads = n;
        }

        internal static bool TakeFailure()
        {
            if (_failNextLoads <= 0)
            {
                return false;
            }
            _failNextLoads--;
            return true;
        }

        internal static void Post(int framesLater, Action action)
        {
            DropAfterFramesReset();
            _pending.Add(new KeyValuePair<int, Action>(Time.frameCount + framesLater, action));
            Frames.EndOfFrame -= Drain;
            Frames.EndOfFrame += Drain;
        }

        // Frames.Reset restarts the frame count: answers still owed to the previous run are dropped.
        static void DropAfterFramesReset()
        {
            if (Time.frameCount < _lastFrame)
            {
                _pending.Clear();
            }
            _lastFrame = Time.frameCount;
        }

        static void Drain()
        {
            DropAfterFramesReset();
            var due = _pending.FindAll(p => p.Key <= Time.frameCount);
            _pending.RemoveAll(p => p.Key <= Time.frameCount);
            foreach (var p in due)
            {
                p.Value();
            }
        }
    }
}
