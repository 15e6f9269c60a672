// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, behaviours and
// transforms, with the engine's messages (Awake, OnEnable, Start, ...) sent by name as Unity does.
// A plain replacement that lets the game's scripts run here; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// Only the object's own components are copied, each as a shallow member copy, and its
        /// children are not. Unity clones the whole hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(original.activeSelf);
            foreach (Component component in original.components.Where(c => c is not Transform))
            {
                Component clone = (Component)component.MemberwiseClone();
                if (clone is Behaviour behaviour)
                    behaviour.awoken = behaviour.live = behaviour.started = false;
                copy.Attach(clone);
            }
            return copy;
        }

        /// <summary>
        /// Removal happens at once, and children go first. Unity only marks the object and removes
        /// it after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToList())
                    Destroy(child.gameObject);
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                Engine.objects.Remove(gameObject);
                foreach (Component component in gameObject.components)
                    Destroy(component);
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                if (component is Behaviour behaviour)
                    behaviour.Refresh();
            }
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                Attach((Component)Activator.CreateInstance(type));
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            (component as Behaviour)?.Refresh();
            return component;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (Behaviour behaviour in Behaviours(this).ToList())
                behaviour.Refresh();
        }

        static IEnumerable<Behaviour> Behaviours(GameObject root) =>
            root.components.OfType<Behaviour>().Concat(root.transform.children.SelectMany(c => Behaviours(c.gameObject)));

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Send(behaviour, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => enabled_;
            set { enabled_ = value; Refresh(); }
        }

        // Sends Awake the first time its object is active, then OnEnable or OnDisable as it turns on
        // or off; a scene that is loading gets them once it is whole.
        internal void Refresh()
        {
            if (Engine.loading)
                return;
            bool active = gameObject.activeInHierarchy && !destroyed;
            if (active && !awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            bool now = active && enabled_;
            if (now != live)
            {
                live = now;
                Engine.Send(this, now ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.RemoveAll(c => c.routine == routine);

        public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
    }

    public class Transform : Component
    {
        Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent_ == null ? localPosition : parent_.position + parent_.rotation * localPosition;
            set => localPosition = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * (value - parent_.position);
        }

        public Quaternion rotation
        {
            get => parent_ == null ? localRotation : parent_.rotation * localRotation;
            set => localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 forward => rotation * Vector3.forward;

        // A new parent keeps the world position and rotation, as Unity's parent setter does.
        public Transform parent
        {
            get => parent_;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parent_?.children.Remove(this);
                parent_ = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform GetChild(int index) => children[index];

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = (worldPosition - position).normalized;
            rotation = Quaternion.Euler(-Mathf.Asin(direction.y) * Mathf.Rad2Deg, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg, 0);
        }
    }

    public class RectTransform : Transform
    {
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class HideInInspector : Attribute
    {
    }
}
