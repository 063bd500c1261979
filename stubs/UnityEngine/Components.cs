// Stand-in for the Unity engine: the built-in components the scripts use, with no rendering and no sound
// device. Sprites and clips are blank placeholders with a name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        public Color color = Color.white;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        // A one-shot sound has no device to play on.
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    /// <summary>
    /// The animator's controller, scene data that the host gives: a default state, the state each
    /// trigger enters, and actions at a point of a state's clip (as animation events and moving colliders
    /// would do). Every clip lasts 1 s.
    /// </summary>
    public class RuntimeAnimatorController
    {
        public readonly string defaultState;

        private readonly Dictionary<string, string> triggerStates = new Dictionary<string, string>();
        private readonly List<(string state, float time, Action action)> events = new List<(string, float, Action)>();

        public RuntimeAnimatorController(string defaultState)
        {
            this.defaultState = defaultState;
        }

        public RuntimeAnimatorController State(string trigger, string state)
        {
            triggerStates[trigger] = state;
            return this;
        }

        public RuntimeAnimatorController Event(string state, float time, Action action)
        {
            events.Add((state, time, action));
            return this;
        }

        internal string StateFor(string trigger)
        {
            return triggerStates.TryGetValue(trigger, out string state) ? state : null;
        }

        internal void Fire(string state, float from, float to)
        {
            foreach (var e in events)
            {
                if (e.state == state && from < e.time && e.time <= to)
                {
                    e.action();
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        public AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class Animator : Component
    {
        private string state;
        private string nextState;
        private float time;
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController;

        private string currentState
        {
            get { return state ?? runtimeAnimatorController.defaultState; }
        }

        // A trigger enters its state, from any state, at the animator's next update, after the scripts' Update.
        public void SetTrigger(string name)
        {
            nextState = runtimeAnimatorController.StateFor(name) ?? nextState;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(currentState, time);
        }

        // Runs the clip for one frame; at its end the animator is back in its default state.
        internal void Advance(float deltaTime)
        {
            if (nextState != null)
            {
                state = nextState;
                nextState = null;
                time = 0f;
            }
            float from = time;
            time += deltaTime * speed;
            runtimeAnimatorController.Fire(currentState, from, time);
            if (state != null && time >= 1f)
            {
                state = null;
                time = 0f;
            }
        }

        // The state and the bools that are set, for a host to show.
        public override string ToString()
        {
            string shown = currentState;
            foreach (KeyValuePair<string, bool> pair in bools)
            {
                shown += pair.Value ? " " + pair.Key : "";
            }
            return shown;
        }
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }
    }

    // The host sets the touches of each frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
    }

    /// <summary>
    /// An orthographic camera: orthographicSize world units from the middle of the screen to its top.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                               transform.position.y + (position.y - Screen.height / 2f) * unitsPerPixel,
                               transform.position.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            return new Vector3(Screen.width / 2f + (position.x - transform.position.x) * pixelsPerUnit,
                               Screen.height / 2f + (position.y - transform.position.y) * pixelsPerUnit,
                               position.z - transform.position.z);
        }
    }

    public class Collider2D : Component
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
    }

    public static class Physics2D
    {
        // Only the point test the scripts make: the first active circle that holds the origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (GameObject gameObject in Engine.objects)
            {
                CircleCollider2D circle = gameObject.GetComponent<CircleCollider2D>();
                if (circle != null && gameObject.activeInHierarchy)
                {
                    float dx = origin.x - gameObject.transform.position.x;
                    float dy = origin.y - gameObject.transform.position.y;
                    if (dx * dx + dy * dy <= circle.radius * circle.radius)
                    {
                        return new RaycastHit2D { collider = circle };
                    }
                }
            }
            return new RaycastHit2D();
        }
    }

    // Gizmos are drawn only in Unity's editor: the stand-in draws nothing.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
