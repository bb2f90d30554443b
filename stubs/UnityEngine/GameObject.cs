// Stand-in for the engine's GameObject: a named, tagged holder of components in a live list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object in the scene holding a Transform and other components.
    /// </summary>
    public class GameObject : Object
    {
        private static readonly List<GameObject> _all = new List<GameObject>();

        private readonly Transform _transform;
        private bool _activeSelf = true;

        /// <summary>
        /// A GameObject made with no name is called "GameObject" here, whereas Unity names it "New
        /// Game Object".
        /// </summary>
        public GameObject(string p_name = "GameObject")
        {
            name = p_name;
            _transform = new Transform();
            Attach(_transform);
            _all.Add(this);
        }

        /// <summary>
        /// Every live GameObject, in creation order.
        /// </summary>
        public static IReadOnlyList<GameObject> All => _all;

        public string tag = "Untagged";

        public Transform transform => _transform;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);

        internal List<Component> Components { get; } = new List<Component>();

        public bool CompareTag(string p_tag) => tag == p_tag;

        public void SetActive(bool p_active) => _activeSelf = p_active;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds a component and fills its serialized fields as the editor would.
        /// </summary>
        public Component AddComponent(Type p_type)
        {
            var l_component = (Component)Activator.CreateInstance(p_type, true);
            Attach(l_component);
            // Unlike Unity, no Awake or OnEnable is called here, and Fill can create child
            // GameObjects for null object fields, which Unity never does.
            SerializedFields.Fill(l_component, this);
            return l_component;
        }

        public T GetComponent<T>()
        {
            foreach (Component l_component in Components)
            {
                if (l_component is T l_match)
                {
                    return l_match;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            var l_result = new List<T>();
            foreach (Component l_component in Components)
            {
                if (l_component is T l_match)
                {
                    l_result.Add(l_match);
                }
            }
            return l_result.ToArray();
        }

        internal void Attach(Component p_component)
        {
            p_component.gameObject = this;
            Components.Add(p_component);
        }

        internal void Detach(Component p_component)
        {
            Components.Remove(p_component);
            p_component.gameObject = null;
            p_component.IsDestroyed = true;
        }

        /// <summary>
        /// Takes effect at once, whereas Unity defers destruction to the end of the current frame.
        /// </summary>
        internal void DestroyTree()
        {
            if (IsDestroyed)
            {
                return;
            }
            IsDestroyed = true;
            foreach (Component l_component in Components.ToArray())
            {
                (l_component as MonoBehaviour)?.CallMessage("OnDestroy");
            }
            foreach (Transform l_child in _transform.Children.ToArray())
            {
                l_child.gameObject.DestroyTree();
            }
            _transform.SetParent(null);
            _all.Remove(this);
        }
    }
}
