// Stand-in for the engine's Object: the base of everything the engine owns; cloning and destroying.
namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// True once destroyed.
        /// </summary>
        internal bool IsDestroyed { get; set; }

        /// <summary>
        /// Clones an object. A GameObject (or a component's GameObject) is cloned with its children and components.
        /// </summary>
        public static T Instantiate<T>(T p_original) where T : Object
        {
            return (T)ObjectCloner.Clone(p_original);
        }

        /// <summary>
        /// Destroys a GameObject with its children (calling OnDestroy on its MonoBehaviours), or removes a component.
        /// </summary>
        public static void Destroy(Object p_object)
        {
            if (p_object is GameObject l_gameObject)
            {
                l_gameObject.DestroyTree();
            }
            else if (p_object is Component l_component)
            {
                l_component.gameObject?.Detach(l_component);
            }
        }
    }
}
