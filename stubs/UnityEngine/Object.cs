// Stands in for the Unity engine: objects, components and transforms, only as far as the game's
// scripts use them. No rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            // Unlike Unity, which destroys the object after the current Update loop, this stub
            // removes it at once, so it leaves Find and the rest of the frame straight away.
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                gameObject.Remove();
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = original.Copy(map, null);
            copy.name = original.name + "(Clone)";
            foreach (object o in map.Values)
            {
                if (o is Component component)
                {
                    Remap(component, map);
                }
            }
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject o in Engine.objects)
            {
                foreach (Component c in o.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        // The copy's arrays are its own, and its references to the original's own objects point
        // to their copies.
        static void Remap(Component component, Dictionary<object, object> map)
        {
            for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(component);
                    if (value is Array array)
                    {
                        array = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array.GetValue(i) is Object o && map.TryGetValue(o, out object copy))
                            {
                                array.SetValue(copy, i);
                            }
                        }
                        f.SetValue(component, array);
                    }
                    else if (value is Object o && map.TryGetValue(o, out object copy))
                    {
                        f.SetValue(component, copy);
                    }
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        // A new object enters the current scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            SetScene(true);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public static GameObject Find(string name)
        {
            // Unlike Unity, which also takes a path with '/' and skips inactive objects, this
            // matches only the exact name.
            return Engine.objects.Find(o => o.name == name);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        // As Unity's serialization does, public string fields start as "" and GUIStyle fields as
        // new styles.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.FieldType == typeof(string) && f.GetValue(component) == null)
                {
                    f.SetValue(component, "");
                }
                if (f.FieldType == typeof(GUIStyle) && f.GetValue(component) == null)
                {
                    f.SetValue(component, new GUIStyle());
                }
            }
            // Unity calls Awake on the new component inside AddComponent; this stub never calls
            // Awake, and only Start, Update and OnGUI run later through Engine.Frame.
            components.Add(component);
            return component;
        }

        // Calls the method, public or private, on each component that has it.
        public void SendMessage(string methodName, object value)
        {
            // Unity reports an error when no component has the method; this stub then does
            // nothing.
            foreach (Component c in components.ToArray())
            {
                foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == methodName && m.GetParameters().Length == 1)
                    {
                        Engine.Invoke(m, c, value);
                        break;
                    }
                }
            }
        }

        internal void SetScene(bool live)
        {
            if (live && !inScene)
            {
                Engine.objects.Add(this);
            }
            if (!live)
            {
                Engine.objects.Remove(this);
            }
            inScene = live;
            foreach (Transform child in transform.children)
            {
                child.gameObject.SetScene(live);
            }
        }

        internal void Remove()
        {
            SetScene(false);
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Remove();
            }
            transform.SetParent(null);
        }

        internal GameObject Copy(Dictionary<object, object> map, Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.transform.SetParent(parent);
            copy.transform.local = transform.local;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components)
            {
                Component clone = (Component)c.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(map, copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // A coroutine runs to its first yield at once, then steps once a frame and ends with its
        // object.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local;

        public Vector3 position
        {
            // World position here is the parents' positions added up, with no rotation or scale as
            // a Unity transform applies.
            get { return parent == null ? local : parent.position + local; }
            set { local = parent == null ? value : value - parent.position; }
        }

        public void Translate(Vector3 translation)
        {
            // Unity moves along the object's own axes by default; with no rotation here the offset
            // is simply added to the local position.
            local = local + translation;
        }

        // A child of an object that is kept out of the scene, such as a prefab, is out of it too.
        public void SetParent(Transform newParent)
        {
            Vector3 at = position;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
                gameObject.SetScene(parent.gameObject.inScene);
            }
            position = at;
        }
    }
}
