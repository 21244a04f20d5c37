// Stand-in for the Unity engine (UnityEngine): objects, components and the scene hierarchy.
// GameObjects built while a scene loads, or with new GameObject at run time, are in the scene;
// GameObject.Prefab builds one outside it, and only its Instantiate copies join the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = GameObject.Copy(go, map);
            foreach (var c in map.Values)
                if (c is Component)
                    GameObject.Remap(c, map);
            copy.name = go.name + "(Clone)";
            copy.sceneRoot = true;
            PlayerLoop.roots.Add(copy);
            PlayerLoop.Activate(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            // Unlike Unity, destroying a component here destroys its whole GameObject, not only
            // that component.
            PlayerLoop.destroyed.Add(obj as GameObject ?? ((Component)obj).gameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool sceneRoot, keep;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            sceneRoot = inScene;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
                PlayerLoop.roots.Add(this);
        }

        /// <summary>Host call: an object outside the scene, such as a prefab.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, false); }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return transform.parent == null ? sceneRoot : transform.parent.gameObject.inScene; } }
        internal bool live { get { return activeInHierarchy && inScene; } }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            if (live && !PlayerLoop.loading && c is MonoBehaviour)
                PlayerLoop.Wake((MonoBehaviour)(object)c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public IEnumerable<Component> GetComponents() { return components; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
                return;
            var all = new List<GameObject>();
            PlayerLoop.Collect(this, all);
            var was = all.ConvertAll(go => go.activeInHierarchy);
            activeSelfValue = value;
            if (!inScene || PlayerLoop.loading)
                return;
            for (int i = 0; i < all.Count; i++)
            {
                if (was[i] == all[i].activeInHierarchy)
                    continue;
                if (all[i].activeInHierarchy)
                    PlayerLoop.ActivateOne(all[i]);
                else
                    PlayerLoop.DeactivateOne(all[i]);
            }
        }

        internal static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name, false);
            copy.activeSelfValue = original.activeSelfValue;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components)
            {
                if (c is Transform)
                    continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                // Every instance field is copied, including private and non-serialized ones, while
                // Unity's Instantiate copies only serialized fields; lists and other references
                // that are not Objects stay shared with the original, and Remap later redirects
                // only Object and Object[] fields.
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, f.GetValue(c));
                n.gameObject = copy;
                if (n is MonoBehaviour)
                    ((MonoBehaviour)n).ResetState();
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Points a copied component's references into the original hierarchy at the copies.</summary>
        internal static void Remap(object component, Dictionary<object, object> map)
        {
            for (var t = component.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(component), m;
                    if (v is Object && map.TryGetValue(v, out m))
                        f.SetValue(component, m);
                    else if (v is Object[])
                    {
                        var a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out m))
                                a.SetValue(m, i);
                        f.SetValue(component, a);
                    }
                }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            // The object's own components are returned even when it is inactive, whereas Unity by
            // default searches only active objects, the object itself included.
            T found = gameObject.GetComponent<T>();
            if (found != null)
                return found;
            foreach (var child in transform.children)
                if (child.gameObject.activeInHierarchy && (found = child.GetComponentInChildren<T>()) != null)
                    return found;
            return default(T);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Parents offset their children by their position (scale and rotation are not applied).</summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            // Unlike Unity, the value is stored as localRotation without undoing the parent's
            // rotation, so for a child of a rotated parent, reading rotation back gives the
            // parent's rotation times the value set.
            set { localRotation = value; }
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasLive = gameObject.live;
            if (parent != null)
                parent.children.Remove(this);
            else
                PlayerLoop.roots.Remove(gameObject);
            parent = p;
            if (p != null)
                p.children.Add(this);
            else if (gameObject.sceneRoot)
                PlayerLoop.roots.Add(gameObject);
            if (worldPositionStays)
                position = world;
            if (!wasLive && gameObject.live && !PlayerLoop.loading)
                PlayerLoop.Activate(gameObject);
        }
    }

    /// <summary>
    /// Adds nothing to Transform here, unlike Unity's RectTransform with its anchors, pivot and
    /// size.
    /// </summary>
    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, isEnabled;

        internal void ResetState() { awoken = false; started = false; isEnabled = false; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            PlayerLoop.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in PlayerLoop.coroutines)
                if (c.owner == this && c.routine == routine)
                    c.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { target = this, method = methodName, at = Time.time + time });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal float resumeAt;
        internal object waitingFor;
        internal int yieldFrame;

        internal void Step()
        {
            if (done)
                return;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            waitingFor = routine.Current;
            yieldFrame = PlayerLoop.frameCount;
            if (waitingFor is WaitForSeconds)
                resumeAt = Time.time + ((WaitForSeconds)waitingFor).seconds;
        }

        internal bool Ready
        {
            get { return waitingFor is WaitForSeconds ? Time.time >= resumeAt - 0.0001f : PlayerLoop.frameCount > yieldFrame; }
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
