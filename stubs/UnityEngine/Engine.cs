// Plain stand-in for the Unity engine (not Unity's code): the one scene, its objects and
// components, the messages sent to behaviours, coroutines and Invokes, and the frame step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component component) {
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            Engine.objects.Remove(gameObject);
            foreach (var c in gameObject.components) c.destroyed = true;
            foreach (var child in gameObject.transform.children.ToList()) Destroy(child.gameObject);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate(original, position, rotation);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();

        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool live => Engine.objects.Contains(this) && activeInHierarchy;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            return components.OfType<T>().Concat(transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()))
                .FirstOrDefault(c => c != null);
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName);

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal bool live => !destroyed && gameObject.live;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        public void Invoke(string methodName, float time) =>
            Engine.timers.Add(new(this, Time.time + time, Engine.frame, null, methodName));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>What the host calls: the frame step, prefabs and the scene's top-level objects.</summary>
    public static class Engine
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal record Timer(MonoBehaviour owner, float at, int frame, IEnumerator routine, string method);

        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Timer> timers = new();
        internal static int frame;

        public static IEnumerable<GameObject> Roots() => objects.Where(o => o.transform.parent == null);

        /// <summary>Keeps an object and its children out of the scene, to be instantiated.</summary>
        public static void KeepAsPrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (var child in prefab.transform.children) KeepAsPrefab(child.gameObject);
        }

        public static void Step(float length)
        {
            frame++;
            Time.deltaTime = length * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = Live<MonoBehaviour>();
            foreach (var b in behaviours.Where(b => !b.started && b.live)) {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.live)) Call(b, "Update");
            foreach (var agent in Live<AI.NavMeshAgent>()) agent.Move();
            Physics.Step();
            foreach (var t in timers.ToList()) {
                if (t.owner.destroyed) timers.Remove(t);
                else if (frame > t.frame && Time.time >= t.at) {
                    timers.Remove(t);
                    if (t.method != null) Call(t.owner, t.method);
                    else Run(t.owner, t.routine);
                }
            }
            Input.EndFrame();
        }

        internal static void Clear()
        {
            foreach (var o in objects.ToList()) Object.Destroy(o);
            timers.Clear();
        }

        internal static List<T> Live<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            var wait = routine.Current as WaitForSeconds;
            timers.Add(new(owner, Time.time + (wait?.seconds ?? 0), frame, routine, null));
        }

        internal static void Send(GameObject target, string method, params object[] args)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().Where(b => b.live).ToList()) Call(b, method, args);
        }

        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            for (var type = b.GetType(); type != null; type = type.BaseType) {
                var m = type.GetMethod(name, Members);
                if (m == null) continue;
                if (m.GetParameters().Length == args.Length) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Each reference to a part of the original now points at the copy's own part.
            foreach (var c in map.Values.OfType<Component>().Where(c => c is not Transform)) {
                for (var type = c.GetType(); type != typeof(Component); type = type.BaseType) {
                    foreach (var f in type.GetFields(Members)) {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var part)) f.SetValue(c, part);
                    }
                }
            }
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => c is not Transform)) {
                var part = (Component)c.Copy();
                part.gameObject = copy;
                copy.components.Add(part);
                map[c] = part;
            }
            foreach (var child in original.transform.children) Clone(child.gameObject, copy.transform, map);
            return copy;
        }
    }
}
