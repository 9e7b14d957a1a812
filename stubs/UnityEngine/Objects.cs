// A plain stand-in of the game engine's objects (the engine is a host these machines lack): objects,
// components, scripts and transforms, holding only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NV = System.Numerics.Vector3;
using NQ = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, which also accepts a component, clones its object and calls Awake on an
        /// active copy at once, this stub casts the original to GameObject, so a component throws,
        /// and the copy is first woken at the next Host.Step.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = ((GameObject)(Object)original).Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);

        /// <summary>
        /// Unlike Unity, which removes just the component when given one, this stub casts to
        /// GameObject, so passing a component throws InvalidCastException.
        /// </summary>
        public static void Destroy(Object obj, float t) => Host.destroys.Add(((GameObject)obj, Time.now + t));

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Component =>
            Host.Components().OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, template, kept, destroyed;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            this.template = template;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!template)
            {
                Host.objects.Add(this);
            }
        }

        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        internal bool inScene => !destroyed && !root.template;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Host.Toggle(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

        public bool TryGetComponent<T>(out T component) where T : Component
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>
        /// Unity calls Awake on a component added to an active object at once; this stub waits for
        /// the next Host.Step.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// Copies this object, its components' field values and its children, under parent.
        /// </summary>
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { layer = layer, tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = new Quaternion(transform.localRot);
            foreach (Component c in components.Where(c => c != transform))
            {
                copy.components.Add(c.CopyTo(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) where T : Component => gameObject.TryGetComponent(out component);

        /// <summary>
        /// The host's call for what the inspector does: sets a serialized field, private or public.
        /// </summary>
        public Component Set(string field, object value)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    f.SetValue(this, value);
                    return this;
                }
            }
            throw new MissingFieldException(GetType().Name, field);
        }

        internal Component CopyTo(GameObject owner)
        {
            // A shallow copy: unlike Unity's Instantiate, references to objects inside the copied
            // hierarchy are not remapped to the copies, reference-type fields such as collections
            // are shared, and awoken and started are copied as well, so a clone of a woken
            // component never gets Awake or Start.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        /// <summary>
        /// Calls the message method of that name, private or public, where the script has one.
        /// </summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Routine { owner = this, body = routine });

        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Routine { owner = this, method = methodName, due = Time.now + time, rate = repeatRate });

        public void CancelInvoke() => Host.invokes.RemoveAll(r => r.owner == this);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal NQ localRot = NQ.Identity;
        Vector3? eulerHint;

        internal Transform() { }

        NV pos => parentTransform == null ? localPosition.N : parentTransform.pos + NV.Transform(localPosition.N, parentTransform.rot);
        NQ rot => parentTransform == null ? localRot : parentTransform.rot * localRot;

        /// <summary>
        /// Setting it keeps the world position and rotation, as the engine's does.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => new Vector3(pos);
            set => localPosition = parentTransform == null ? value : new Vector3(NV.Transform(value.N - parentTransform.pos, NQ.Inverse(parentTransform.rot)));
        }

        public Quaternion rotation
        {
            get => new Quaternion(rot);
            set => localRotation = parentTransform == null ? value : new Quaternion(NQ.Inverse(parentTransform.rot) * value.q);
        }

        public Quaternion localRotation
        {
            set
            {
                localRot = value.q;
                eulerHint = null;
            }
        }

        /// <summary>
        /// Gives back the angles last set, so that adding to them keeps turning the same way.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get => eulerHint ?? new Quaternion(localRot).eulerAngles;
            set
            {
                localRotation = Quaternion.Euler(value.x, value.y, value.z);
                eulerHint = value;
            }
        }

        public Vector3 forward
        {
            get => new Vector3(NV.Transform(NV.UnitZ, rot));
            set => rotation = Quaternion.LookRotation(value.N);
        }

        public Vector3 up => new Vector3(NV.Transform(NV.UnitY, rot));

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position = relativeTo == Space.World ? position + translation : new Vector3(pos + NV.Transform(translation.N, rot));

        public void LookAt(Transform target) => forward = target.position - position;
    }
}
