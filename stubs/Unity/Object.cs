// Stands in for UnityEngine.Object (fake null, Instantiate, Destroy) and the plain asset types: ScriptableObject, Sprite, AudioClip, Texture, TextAsset, Mesh.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => objectName;

        internal virtual void SetName(string value) => objectName = value;

        /// <summary>The engine's null: a destroyed object equals null.</summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed, yNull = y is null || y.destroyed;
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent);

        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void Destroy(Object obj) => Engine.QueueDestroy(obj);

        /// <summary>
        /// Only GameObjects are handled in this stub, so a component passed here is ignored. Unity
        /// keeps a component's whole GameObject hierarchy as well.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject go && !go.isAsset)
                go.transform.root.gameObject.dontDestroy = true;
        }

        /// <summary>The first live, active object's component of that type (active scene first).</summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Roots.SelectMany(r => r.SelfAndDescendants())
                .Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components)
                .OfType<T>()
                .FirstOrDefault(c => !c.destroyed);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class AudioClip : Object
    {
        [SerializeField] float m_Length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            m_Length = length;
        }

        public float length => m_Length;
    }

    public class Texture : Object { }

    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text) => content = text;

        public string text => content;
    }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }
}
