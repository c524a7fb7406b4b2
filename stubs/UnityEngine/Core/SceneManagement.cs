// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built by registered C# builders instead of scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        internal static SceneData s_Active = new SceneData("");
        internal static readonly SceneData s_DontDestroy = new SceneData("DontDestroyOnLoad");
        internal readonly string m_Name;

        internal SceneData(string name)
        {
            m_Name = name;
        }
    }

    public struct Scene
    {
        readonly SceneData m_Data;
        internal Scene(SceneData data) { m_Data = data; }

        public string name { get { return m_Data?.m_Name; } }

        public GameObject[] GetRootGameObjects()
        {
            SceneData data = m_Data;
            return Engine.s_GameObjects.FindAll(g => !g.m_Destroyed && g.m_Scene == data && g.m_Transform.m_Parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> s_Builders = new List<(string, Action)>();
        static readonly List<(int index, AsyncOperation op)> s_Loads = new List<(int, AsyncOperation)>();

        // Stand-in only: the builder creates the scene's objects.
        public static void Register(string sceneName, Action build)
        {
            int i = s_Builders.FindIndex(b => b.name == sceneName);
            if (i >= 0)
                s_Builders[i] = (sceneName, build);
            else
                s_Builders.Add((sceneName, build));
        }

        public static Scene GetActiveScene() { return new Scene(SceneData.s_Active); }

        /// <summary>
        /// This stub has no LoadSceneMode argument and always replaces the active scene, whereas
        /// Unity's LoadScene can also load additively.
        /// </summary>
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = s_Builders.FindIndex(b => b.name == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation();
            s_Loads.Add((index, op));
            return op;
        }

        // At the end of the frame: unload the active scene's roots (DontDestroyOnLoad ones stay), build the new scene, wake it up.
        internal static void RunPendingLoads()
        {
            while (s_Loads.Count > 0)
            {
                var (index, op) = s_Loads[0];
                s_Loads.RemoveAt(0);
                foreach (GameObject root in GetActiveScene().GetRootGameObjects())
                    Engine.DestroyNow(root);
                SceneData.s_Active = new SceneData(s_Builders[index].name);
                Engine.BeginDefer();
                try
                {
                    s_Builders[index].build();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                finally
                {
                    Engine.EndDefer();
                }
                op.Complete();
            }
        }

        internal static void ResetScenes()
        {
            s_Loads.Clear();
            SceneData.s_Active = new SceneData("");
        }
    }
}
