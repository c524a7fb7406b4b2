using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Courage.Tests
{
    // Base of every test: a fresh engine, a fresh save folder, and the exceptions the frames logged.
    public abstract class EngineTest : IDisposable
    {
        protected readonly List<string> Errors = new List<string>();
        protected readonly List<string> Logs = new List<string>();

        protected EngineTest()
        {
            Frames.Reset();
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "courage-tests-" + Guid.NewGuid().ToString("N"));
            Application.logMessageReceived += OnLog;
        }

        private void OnLog(string condition, string stackTrace, LogType type)
        {
            Logs.Add(condition);
            if (type == LogType.Exception || type == LogType.Error)
                Errors.Add(condition + "\n" + stackTrace);
        }

        protected static void Run(float seconds) { Frames.Advance(seconds); }

        public virtual void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            Frames.Reset();
            if (Directory.Exists(Application.persistentDataPath))
                Directory.Delete(Application.persistentDataPath, true);
        }
    }
}
