// Stands in for the Unity engine's player loop and scene loading. The host registers the scenes,
// runs the frames, and reads and clicks the buttons that the scripts drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(Rect rect, string label)> buttons = new List<(Rect, string)>();
        static Vector2? click;
        internal static string pending;

        // The scene loaded last.
        public static string Scene { get; private set; }

        // The buttons of the last frame, in the order drawn.
        public static IReadOnlyList<(Rect rect, string label)> Buttons
        {
            get { return buttons; }
        }

        // The live objects of the scene.
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        public static bool Running
        {
            get { return coroutines.Count > 0; }
        }

        // An object kept out of the scene (not updated, not found), which Instantiate copies in.
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab.SetScene(false);
            return prefab;
        }

        public static void Register(string name, Action build)
        {
            scenes[name] = build;
        }

        // Destroys every object of the scene and builds the one registered under that name.
        public static void Load(string name)
        {
            pending = null;
            foreach (GameObject o in objects.ToArray())
            {
                Object.Destroy(o);
            }
            coroutines.Clear();
            Scene = name;
            scenes[name]();
        }

        // The next frame's first button drawn that holds the centre of button n gets the click.
        public static void Click(int n)
        {
            Rect r = buttons[n].rect;
            click = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
        }

        // One frame, in Unity's order: Start for new components, Update, coroutines, OnGUI. Tells
        // whether a scene was loaded at its end.
        public static bool Frame()
        {
            var due = coroutines.ToArray();
            // Components that a Start creates start in the same frame.
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().FindAll(b => !b.started)).Count > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    if (b != null && !b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b != null && b.started)
                {
                    Call(b, "Update");
                }
            }
            foreach (var c in due)
            {
                if (c.owner == null || !Step(c.routine))
                {
                    coroutines.Remove(c);
                }
            }
            buttons.Clear();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b != null && b.started)
                {
                    Call(b, "OnGUI");
                }
            }
            click = null;
            Input.pressed.Clear();
            if (pending == null)
            {
                return false;
            }
            Load(pending);
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(routine))
            {
                coroutines.Add((owner, routine));
            }
        }

        internal static bool Button(Rect r, string label)
        {
            buttons.Add((r, label));
            if (click is Vector2 p && p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height)
            {
                click = null;
                return true;
            }
            return false;
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void Invoke(MethodInfo method, object target, params object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null)
            {
                Invoke(m, b);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
            {
                foreach (Component c in o.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }
    }

    public static class Application
    {
        // The scene is loaded at the end of the frame.
        public static void LoadLevel(string name)
        {
            Engine.pending = name;
        }
    }
}
