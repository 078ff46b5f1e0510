// Stands in for UnityEngine.GameObject, Component, Transform and RectTransform: the object hierarchy and activation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, dontDestroy, activeSelfFlag = true;

        /// <summary>Live at once (a root of the active scene), or a prefab asset inside Engine.DefinePrefabs.</summary>
        public GameObject(string name) : this(name, Engine.definingPrefabs, true) { }

        internal GameObject(string name, bool asset, bool root)
        {
            this.name = name;
            isAsset = asset;
            Attach(new Transform());
            if (asset)
                Engine.assets.Add(this);
            else if (root)
                Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf
        {
            get => activeSelfFlag;
            internal set => activeSelfFlag = value;
        }

        public bool activeInHierarchy =>
            activeSelfFlag && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        internal bool IsLive => !isAsset && !destroyed;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
                return;
            activeSelfFlag = value;
            if (IsLive)
                SyncTree();
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found && !c.destroyed)
                    return found;
            return default;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            SelfAndDescendants().Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (c is MonoBehaviour b && !b.pending)
                b.Sync();
            return c;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour b && !isAsset)
                Engine.Register(b);
        }

        internal IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.SelfAndDescendants())
                    yield return g;
        }

        /// <summary>Brings every behaviour below in line with its activation (Awake, OnEnable, OnDisable).</summary>
        internal void SyncTree()
        {
            foreach (var b in Behaviours())
                b.Sync();
            foreach (var child in transform.children.ToList())
                child.gameObject.SyncTree();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        internal override string GetName() => owner?.name;

        internal override void SetName(string value) => owner.name = value;

        public T GetComponent<T>() => owner.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
    }

    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        protected internal Transform() { }

        public Transform parent => parentTransform;

        internal Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 localPosition
        {
            get => m_LocalPosition;
            set => m_LocalPosition = value;
        }

        public Vector3 position
        {
            get => parentTransform == null ? m_LocalPosition
                : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, m_LocalPosition);
            set => m_LocalPosition = parentTransform == null ? value
                : Vector3.InverseScale(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? m_LocalRotation : parentTransform.rotation * m_LocalRotation;
            set => m_LocalRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        internal Vector3 lossyScale => parentTransform == null ? m_LocalScale : Vector3.Scale(parentTransform.lossyScale, m_LocalScale);

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// For a root, this counts every live root in the order each became a root, including
        /// DontDestroyOnLoad ones. Unity counts only the roots of the object's own scene.
        /// </summary>
        public int GetSiblingIndex() =>
            parentTransform != null ? parentTransform.children.IndexOf(this) : Engine.roots.IndexOf(gameObject);

        /// <summary>A child by name, or a "a/b" path of names.</summary>
        public Transform Find(string n)
        {
            var current = this;
            foreach (var part in n.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.gameObject.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public void Rotate(Vector3 eulers) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);

        /// <summary>Keeps the local values, as the engine's SetParent(p, false); the host parents what it builds with it.</summary>
        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, parentTransform))
                return;
            // Unity's one-argument SetParent keeps the world position, rotation and scale. Here
            // the local values stay, so an object moved under a shifted or scaled parent moves and
            // scales with it.
            Attach(p);
            if (gameObject.IsLive)
                gameObject.SyncTree();
        }

        /// <summary>Re-parents without keeping world values or running lifecycle; a new root keeps its scene.</summary>
        internal void Attach(Transform p)
        {
            bool keep = root.gameObject.dontDestroy;
            Detach();
            parentTransform = p;
            if (p != null)
                p.children.Add(this);
            else if (!gameObject.isAsset)
            {
                gameObject.dontDestroy = keep;
                Engine.roots.Add(gameObject);
            }
        }

        internal void Detach()
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parentTransform = null;
        }
    }

    /// <summary>Only a field type for the scripts: the host builds no UI layout, so no object carries one.</summary>
    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_AnchoredPosition;

        public Vector2 anchoredPosition
        {
            get => m_AnchoredPosition;
            set => m_AnchoredPosition = value;
        }
    }
}
