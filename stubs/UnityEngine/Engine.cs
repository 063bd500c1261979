// Stand-in for the Unity engine: the part of the player that a host drives. It holds the scene's objects,
// runs one frame at a time and loads the scenes that the host registers, the way Unity loads scene data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();

        // Builders the host registers for each build index; they stand for Unity's scene files.
        public static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();

        internal static int pendingScene = -1;

        /// <summary>
        /// One frame: Start once before a script's first Update, then Update to every script of every
        /// active object, then the animators, then any scene load asked for during the frame. Returns
        /// whether it loaded a scene.
        /// </summary>
        public static bool RunFrame(float frameTime)
        {
            Time.deltaTime = frameTime * Time.timeScale;
            foreach (MonoBehaviour script in ActiveScripts())
            {
                if (!script.started)
                {
                    script.started = true;
                    script.Send("Start", new object[0]);
                }
            }
            foreach (MonoBehaviour script in ActiveScripts())
            {
                if (script.started)
                {
                    script.Send("Update", new object[0]);
                }
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                Animator animator = gameObject.GetComponent<Animator>();
                if (animator != null && gameObject.activeInHierarchy)
                {
                    animator.Advance(Time.deltaTime);
                }
            }
            if (pendingScene >= 0)
            {
                int buildIndex = pendingScene;
                pendingScene = -1;
                foreach (GameObject gameObject in objects.ToArray())
                {
                    if (!gameObject.kept)
                    {
                        Object.Destroy(gameObject);
                    }
                }
                sceneBuilders[buildIndex]();
                return true;
            }
            return false;
        }

        // The scripts of active objects, each checked as it is reached, since a script may change the scene.
        static IEnumerable<MonoBehaviour> ActiveScripts()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (component is MonoBehaviour script && gameObject.activeInHierarchy && !gameObject.destroyed)
                    {
                        yield return script;
                    }
                }
            }
        }

        /// <summary>
        /// Destroys every object, kept ones too, and sets time, input and the quit request back, so that
        /// a new run starts from nothing.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                Object.Destroy(gameObject);
            }
            pendingScene = -1;
            Time.timeScale = 1f;
            Screen.SetResolution(800, 600, false);
            Input.touches = new Touch[0];
            Application.quitRequested = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}
