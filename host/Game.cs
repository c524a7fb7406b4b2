// The start's engine side: registers the scenes, loads "Menu", runs frames and plays input; used by Program and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Courage.States;
using Courage.Sound.SoundManagers.GlobalSoundManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Courage.Host
{
    public static class Game
    {
        public const float kStep = 1f / 30f;

        public static void Boot(string dataPath, int? seed = null)
        {
            if (seed.HasValue)
                UnityEngine.Random.InitState(seed.Value);
            Application.persistentDataPath = Path.GetFullPath(dataPath);
            Scenes.RegisterAll();
            SceneManager.LoadScene("Menu");
            Frames.Step(kStep);
        }

        // Ends the run: the scene's objects go first, then the persistent ones, the ready state first of them,
        // as its release reads AppController, which a later read would create again.
        public static void Quit()
        {
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                UnityEngine.Object.DestroyImmediate(root);
            var app = UnityEngine.Object.FindObjectOfType<AppController>();
            if (app != null)
                UnityEngine.Object.DestroyImmediate(app.GetComponent<AppReadyState>());
            Frames.Reset();
        }

        public static void Wait(float seconds)
        {
            Frames.Advance(seconds, kStep);
        }

        // The name of what covered the object that the last click refused, else null.
        public static string CoveredBy { get; private set; }

        // Clicks the active object of that name (Button or two-state button); false if none is active or a graphic drawn above
        // covers it (CoveredBy names it).
        public static bool Click(string name)
        {
            GameObject go = Find(name, o => StandInInput.Receives(o) && StandInInput.CoveredBy(o) == null);
            if (!StandInInput.Receives(go))
                go = Find(name, StandInInput.Receives);
            CoveredBy = StandInInput.Receives(go) ? StandInInput.CoveredBy(go)?.name : null;
            bool clicked = StandInInput.Click(go);
            Frames.Step(kStep);
            return clicked;
        }

        public static void Touch(float x, float y)
        {
            Input.SimulateTouch(new Vector2(x, y));
            Frames.Step(kStep);
        }

        public static void Release()
        {
            Input.SimulateRelease();
            Frames.Step(kStep);
        }

        // The first object of that name in the active scene or the DontDestroyOnLoad roots, preferred (by default active) ones first.
        public static GameObject Find(string name, Predicate<GameObject> preferred = null)
        {
            GameObject inactive = null;
            foreach (GameObject root in Roots())
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                    if (t.name == name)
                    {
                        if (preferred == null ? t.gameObject.activeInHierarchy : preferred(t.gameObject))
                            return t.gameObject;
                        inactive = inactive ?? t.gameObject;
                    }
            return inactive;
        }

        // Each active object of that name: its world position and, through the main camera, its screen position (to aim a touch).
        public static string Where(string name)
        {
            var sb = new StringBuilder();
            foreach (GameObject root in Roots())
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                    if (t.name == name)
                    {
                        sb.Append("[where] ").Append(name).Append(" world ").Append(t.position);
                        if (Camera.main != null)
                            sb.Append(" screen ").Append(Camera.main.WorldToScreenPoint(t.position));
                        sb.Append('\n');
                    }
            return sb.Length > 0 ? sb.ToString() : "[host] nothing active named " + name + "\n";
        }

        public static string Tree()
        {
            var sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
            foreach (GameObject root in Roots())
                Write(sb, root.transform, 1);
            return sb.ToString();
        }

        static List<GameObject> Roots()
        {
            var roots = new List<GameObject>(SceneManager.GetActiveScene().GetRootGameObjects());
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t.parent == null && t.gameObject.scene.name == "DontDestroyOnLoad" && !roots.Contains(t.gameObject))
                    roots.Add(t.gameObject);
            return roots;
        }

        static void Write(StringBuilder sb, Transform t, int depth)
        {
            sb.Append(' ', depth * 2).Append(t.name);
            var parts = new List<string>();
            foreach (Component c in t.GetComponents<Component>())
            {
                if (c is Transform)
                    continue;
                string s = c.GetType().Name;
                if (c is Graphic g)
                    s += " a=" + g.color.a.ToString("0.##");
                else if (c is CanvasGroup cg)
                    s += " a=" + cg.alpha.ToString("0.##");
                else if (c is AudioSource a && a.isPlaying)
                    s += " playing v=" + a.volume.ToString("0.##");
                else if (c is GlobalSoundManager m && m.AudioMixers != null)
                    foreach (string p in new[] { "MusicVolume", "SfxVolume" })
                        if (m.AudioMixers.MainMixer.GetFloat(p, out float db))
                            s += " " + p + "=" + db.ToString("0.#") + "dB";
                if (c is Behaviour b && !b.enabled || c is Renderer r && !r.enabled)
                    s += " off";
                parts.Add(s);
            }
            if (parts.Count > 0)
                sb.Append(" [").Append(string.Join(", ", parts)).Append(']');
            if (!t.gameObject.activeSelf)
                sb.Append(" (inactive)");
            sb.Append('\n');
            foreach (Transform child in t)
                Write(sb, child, depth + 1);
        }
    }
}
