// Stand-in for Unity's scene loading (SceneManager, Scene, Application.LoadLevel/LoadLevelAsync,
// AsyncOperation) and Application: scenes are builders the host registered by name; a load
// happens at the end of the frame (roots not kept by DontDestroyOnLoad are destroyed, the active
// scene changes, the builder runs). Async loads report progress 0.3, 0.6, 0.9 over three frames, then load
// at the end of the fourth.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static partial class Engine
    {
        internal static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();

        internal static bool RequestLoad(string name)
        {
            if (name == null || !Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            pendingScene = name;
            return true;
        }

        internal static void LoadNow(string name)
        {
            foreach (var go in Objects.Where(g => g.transform._parent == null && !g._keep).ToList()) DestroyNow(go);
            activeScene = name;
            Scenes[name]();
        }

        static void ScenesEndOfFrame()
        {
            foreach (var op in loads.ToArray())
            {
                op.frames++;
                op.progress = Math.Min(0.9f, 0.3f * op.frames);
                if (op.frames > 3)
                {
                    loads.Remove(op);
                    pendingScene = null;
                    LoadNow(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadNow(s);
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal int frames;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>
        /// Always reports Android, unlike Unity, which reports the platform actually running;
        /// isPlaying is likewise fixed at true, where Unity gives false in the editor outside play
        /// mode.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static AsyncOperation LoadLevelAsync(string name) => SceneManager.LoadSceneAsync(name);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        internal static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (sceneName == null || !Engine.Scenes.ContainsKey(sceneName)) { Engine.RequestLoad(sceneName); return null; }
            var op = new AsyncOperation { scene = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}
