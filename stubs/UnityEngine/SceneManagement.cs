// A stand-in for Unity's scene loading: the build list is filled by the host, and a load takes
// effect at the end of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scenes in build order: each one's name and what makes its objects.</summary>
        public static List<(string name, Action build)> buildList = new List<(string, Action)>();
        public static string loadedScene;
        static int pending = -1;
        static AsyncOperation operation;

        public static void LoadScene(string sceneName)
        {
            pending = buildList.FindIndex(scene => scene.name == sceneName);
            operation = null;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            return operation = new AsyncOperation();
        }

        /// <summary>
        /// An asynchronous load climbs to 0.9 over three frames before the scene loads.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending < 0)
                return;
            if (operation != null && operation.progress < 0.9f)
            {
                operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                return;
            }
            if (operation != null)
                operation.isDone = true;
            var scene = buildList[pending];
            pending = -1;
            operation = null;
            Engine.objects.Clear();
            Engine.routines.Clear();
            loadedScene = scene.name;
            scene.build();
        }
    }
}
