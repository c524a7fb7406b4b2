/*
 * Drives Courage.Host.Game by boot, clicks and lookups by object name, and quit. It also gives the
 * tests shortcuts to the sound manager, model, fader, active scene and main mixer. Tests call Boot
 * first, and Dispose quits the game.
 */
using Courage.Sound.SoundManagers.GlobalSoundManager;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.Tests.App
{
    // Boots the game the way the start does, into the fresh save folder of the test.
    public abstract class StartTest : EngineTest
    {
        /// <summary>
        /// The 3 s default outlasts the menu's 2.5 s splash, so Boot() alone leaves the menu ready
        /// for clicks.
        /// </summary>
        protected void Boot(float seconds = 3f)
        {
            Courage.Host.Game.Boot(Application.persistentDataPath);
            Run(seconds);
        }

        /// <summary>
        /// Returns false when the tap is refused, for example under the splash or on an inactive
        /// button.
        /// </summary>
        protected static bool Click(string name) { return Courage.Host.Game.Click(name); }
        protected static GameObject Find(string name) { return Courage.Host.Game.Find(name); }

        protected static void Quit() { Courage.Host.Game.Quit(); }

        public override void Dispose()
        {
            // Quits the game before the base cleanup runs.
            Quit();
            base.Dispose();
        }

        protected static GlobalSoundManager Sound { get { return MonoSingleton<GlobalSoundManager>.Instance; } }
        protected static AppModel Model { get { return AppModel.Instance; } }
        protected static Image Fader { get { return AppView.Instance.ImgBlackForegroundFader; } }
        protected static bool Active(string name) { return Find(name).activeInHierarchy; }
        protected static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

        protected static float Mixer(string param)
        {
            // Returns NaN when the mixer has no such parameter, and NaN fails any Assert.Equal
            // against a number.
            return Sound.AudioMixers.MainMixer.GetFloat(param, out float db) ? db : float.NaN;
        }
    }
}
