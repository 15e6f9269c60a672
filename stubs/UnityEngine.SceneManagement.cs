// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): a load replaces the current
// scene's objects with the scene that the host builds under that name.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's builder of a scene by name; scenes are not files here.
        public static Action<string> build;
        internal static AsyncOperation pending;

        public static void LoadScene(string sceneName) => Engine.Load(sceneName);

        // The load goes on over four frames, then the scene is swapped and the operation done.
        public static AsyncOperation LoadSceneAsync(string sceneName) => pending = new AsyncOperation { scene = sceneName };

        internal static void Progress()
        {
            if (pending == null)
                return;
            pending.progress = Mathf.Clamp(pending.progress + 0.25f, 0, 1);
            if (pending.progress < 1)
                return;
            AsyncOperation done = pending;
            pending = null;
            Engine.Load(done.scene);
            done.isDone = true;
        }
    }
}
