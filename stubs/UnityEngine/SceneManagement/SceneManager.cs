// Stand-in for Unity's SceneManager: a load drops every object not kept across scenes and runs the builder the start registered.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string activeScene = string.Empty;
        private static string pendingScene;

        /// <summary>
        /// Not Unity: the start registers how each scene is built.
        /// </summary>
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        internal static void LoadPending()
        {
            if (pendingScene == null)
            {
                return;
            }
            string sceneName = pendingScene;
            pendingScene = null;
            EngineLoop.UnloadScene();
            activeScene = sceneName;
            Console.WriteLine("Scene: " + sceneName);
            builders[sceneName]();
        }

        internal static void Clear()
        {
            pendingScene = null;
            activeScene = string.Empty;
        }
    }
}
