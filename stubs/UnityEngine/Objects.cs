// Stand-in for the game engine, which these machines lack (not the engine's code): objects,
// components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate copies only this object's own components, not its transform's children, unlike
    /// Unity, which copies the whole hierarchy. Only public fields carry over, whereas Unity also
    /// copies private fields marked for serialization.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// An active copy in the scene: a new component of each type with the original's public
        /// fields copied, then Awake on each.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var part in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(part.GetType());
                foreach (var field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(clone, field.GetValue(part));
                copy.Attach(clone);
            }
            foreach (var part in copy.components.ToList())
                Host.Send(part, "Awake");
            return copy;
        }

        /// <summary>Gone at the end of the frame, or of the first frame after t seconds.</summary>
        public static void Destroy(GameObject obj, float t = 0f)
        {
            obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isPrefab;
        internal float destroyAt = float.MaxValue;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            transform = new Transform();
            Attach(transform);
            if (!prefab)
                Host.scene.Add(this);
        }

        internal void Attach(Component part)
        {
            part.gameObject = this;
            components.Add(part);
        }

        public void SetActive(bool value)
        {
            if (!value)
                Host.EndRoutines(this);
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var part = new T();
            Attach(part);
            if (!isPrefab)
                Host.Send(part, "Awake");
            return part;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        /// <summary>This object first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Where(c => c.gameObject.activeSelf)
                .Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
    }

    /// <summary>A child follows its parent's position and rotation; scale is the object's own.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// The parent's scale never enters position here, unlike Unity, where a child's offset is
        /// scaled by its parent's scale.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 right => rotation * Vector3.right;
    }
}
