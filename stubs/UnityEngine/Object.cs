// Stands in for the Unity engine: objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the object with its children and components; fields that point at parts of the
        // original point at the copy's parts, other references stay.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<object, object>();
            // The original is cast to GameObject, so passing a component throws
            // InvalidCastException. Unity instead copies the object that the component belongs to.
            GameObject copy = Copy((GameObject)(Object)original, null, map);
            foreach (var part in map.Values.OfType<Component>())
                for (Type t = part.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(part) is object v && map.TryGetValue(v, out var mine)) f.SetValue(part, mine);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Wake();
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            var c = new GameObject(o.name, o.transform.GetType()) { tag = o.tag, active = o.active };
            map[o] = c;
            map[o.transform] = c.transform;
            c.transform.parent = parent;
            c.transform.localPosition = o.transform.localPosition;
            c.transform.localRotation = o.transform.localRotation;
            foreach (var part in o.components.Skip(1))
            {
                // MemberwiseClone copies the fields shallowly, so a list or array field is shared
                // with the original. Unity gives the copy its own serialized lists.
                var k = part.Clone();
                k.gameObject = c;
                c.components.Add(k);
                map[part] = k;
            }
            foreach (var child in o.transform.children) Copy(child.gameObject, c.transform, map);
            return c;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        // A Transform type among the parts takes the place of the plain Transform.
        public GameObject(string name, params Type[] parts)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            foreach (var t in parts) AddComponent(t);
            Engine.objects.Add(this);
        }

        public Component AddComponent(Type type)
        {
            // Unity sends Awake as soon as a script is added to an active object. Here Awake waits
            // for Wake, which SetActive, a scene load or Instantiate calls.
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t) components[0] = transform = t;
            else components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only Awake is sent here. Unity also sends OnEnable and OnDisable, which this stub
            // never sends.
            active = value;
            Wake();
        }

        // Awake, once, for each script that is now active in the hierarchy.
        internal void Wake()
        {
            foreach (var t in transform.Tree().Where(t => t.gameObject.activeInHierarchy).ToList())
                foreach (var s in t.gameObject.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
                {
                    s.awoken = true;
                    Engine.Send(s, "Awake");
                }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resume;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;

        // Keeps the world position and rotation, as the engine's setter does.
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : up.rotation.inverse * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : up.rotation.inverse * value;
        }

        // Turns the x axis onto the direction, which the scripts give in the x-y plane.
        public Vector3 right { set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        internal IEnumerable<Transform> Tree() => children.ToList().SelectMany(c => c.Tree()).Prepend(this);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
