// Stand-in for the studio framework's object container component: the managers of one GameObject.
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Holds the managers built by the installers on its GameObject; the scene starts and ticks it.
    /// </summary>
    public class ObjectContainer : MonoBehaviour, IObjectContainer
    {
        [SerializeField]
        private string _guid;

        /// <summary>
        /// Made anew on install, so a clone never shares its prefab's elements.
        /// </summary>
        private ElementCollection _elements;

        private SceneContainer _scene;

        /// <summary>
        /// True between install and destruction.
        /// </summary>
        private bool _alive;

        public GameObject GameObject => gameObject;

        public ISceneContainer Scene => _scene;

        /// <summary>
        /// The serialized GUID; a new one is made when it is empty.
        /// </summary>
        public string Guid
        {
            get
            {
                if (string.IsNullOrEmpty(_guid))
                {
                    _guid = System.Guid.NewGuid().ToString();
                }

                return _guid;
            }
        }

        private ElementCollection Elements => _elements ??= new ElementCollection();

        public T GetElement<T>(bool p_required = true) where T : class => Elements.Get<T>(p_required, $"object \"{gameObject?.name}\"");

        public IEnumerable<T> GetElements<T>() where T : class => Elements.GetAll<T>();

        public void AddElement(object p_element) => Elements.Add(p_element);

        /// <summary>
        /// Runs the installers of this GameObject: logic installers first, then presentation installers.
        /// </summary>
        internal void Install(SceneContainer p_scene)
        {
            _scene = p_scene;
            _elements = new ElementCollection();
            _alive = true;

            ObjectContainerInstaller[] l_installers = GetComponents<ObjectContainerInstaller>();

            foreach (ObjectContainerInstaller l_installer in l_installers.Where(x => !x.IsPresentation).Concat(l_installers.Where(x => x.IsPresentation)))
            {
                l_installer.Container = this;
                l_installer.Install();
            }
        }

        internal void Initialize() => Elements.ForEach<IInitializeElement>(x => x.InitializeElement());

        internal void Enable() => Elements.ForEach<IEnableElement>(x => x.EnableElement());

        internal void Tick()
        {
            if (_alive)
            {
                Elements.ForEach<ITickElement>(x => x.TickElement());
            }
        }

        private void OnDestroy()
        {
            if (!_alive)
            {
                return;
            }

            _alive = false;
            Elements.ForEach<IDisableElement>(x => x.DisableElement());
            Elements.ForEach<IDisposeElement>(x => x.DisposeElement());
            _scene?.RemoveObject(this);
        }
    }
}
