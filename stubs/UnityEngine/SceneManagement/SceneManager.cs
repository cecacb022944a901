// Stand-in for the Unity engine: loads the build's scenes, which the host registers with the code that builds them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<int, (Scene scene, Action build)> scenes = new Dictionary<int, (Scene, Action)>();
        private static AsyncOperation loading;
        private static int loadingIndex;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void RegisterScene(int buildIndex, string path, Action build)
        {
            scenes[buildIndex] = (new Scene { path = path }, build);
        }

        /// <summary>
        /// The new scene is built during this call; Unity's LoadScene finishes the load on the next
        /// frame instead.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Activate(sceneBuildIndex); }

        // Progress rises a step a frame to 0.9; the next frame the scene replaces the old one.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            loading = new AsyncOperation();
            loadingIndex = sceneBuildIndex;
            return loading;
        }

        internal static void Advance()
        {
            if (loading == null) return;
            if (loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            else
            {
                AsyncOperation done = loading;
                loading = null;
                Activate(loadingIndex);
                done.progress = 1f;
                done.isDone = true;
            }
        }

        private static void Activate(int buildIndex)
        {
            (Scene scene, Action build) = scenes[buildIndex];
            foreach (GameObject g in GameObject.All.Where(g => g.transform.parent == null && !g.keepOnLoad)) Engine.DestroyNow(g);
            Engine.BeginSceneBuild();
            build();
            Engine.EndSceneBuild();
            if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single);
            Engine.Report("Scene loaded: " + scene.path);
        }

        internal static void Reset()
        {
            scenes.Clear();
            loading = null;
            sceneLoaded = null;
        }
    }
}
