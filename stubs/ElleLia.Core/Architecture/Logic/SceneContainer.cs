// Stand-in for the studio framework's scene container: runs the scene installers and starts the scene's objects.
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Logic;
using UnityEngine;
using Zenject;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Container of one scene: its managers and its object containers.
    /// </summary>
    public class SceneContainer : ISceneContainer
    {
        private readonly ElementCollection _elements = new ElementCollection();
        private readonly List<ObjectContainer> _objects = new List<ObjectContainer>();
        private readonly ScriptableObjectInstaller[] _installers;

        /// <summary>
        /// Becomes the project's current scene.
        /// </summary>
        public SceneContainer(IProjectContainer p_project, params ScriptableObjectInstaller[] p_installers)
        {
            Project = p_project;
            _installers = p_installers ?? new ScriptableObjectInstaller[0];

            if (p_project is ProjectContainer l_project)
            {
                l_project.Scene = this;
            }
        }

        public IProjectContainer Project { get; }

        public IReadOnlyList<IObjectContainer> Objects => _objects;

        public T GetElement<T>(bool p_required = true) where T : class => _elements.Get<T>(p_required, "scene");

        public IEnumerable<T> GetElements<T>() where T : class => _elements.GetAll<T>();

        public void AddElement(object p_element) => _elements.Add(p_element);

        /// <summary>
        /// Builds the scene managers, installs every active object container, builds the UI, then
        /// initializes and enables everything (project, scene, objects) and starts ticking; the
        /// scene's elements are disabled and disposed when its runner is destroyed (on unload).
        /// </summary>
        public void Start()
        {
            DiContainer l_diContainer = new DiContainer();
            l_diContainer.Bind<ISceneContainer>().FromInstance(this);

            foreach (ScriptableObjectInstaller l_installer in _installers)
            {
                l_installer.Container = l_diContainer;
                l_installer.InstallBindings();
            }

            l_diContainer.BuildNonLazy();

            foreach (GameObject l_gameObject in GameObject.All.ToArray())
            {
                ObjectContainer l_container = l_gameObject.GetComponent<ObjectContainer>();

                if (l_container != null && l_gameObject.activeInHierarchy)
                {
                    _objects.Add(l_container);
                    l_container.Install(this);
                }
            }

            ObjectContainer[] l_objects = _objects.ToArray();

            GetElement<UiSceneManager>(false)?.BuildPanels();

            (Project as ProjectContainer)?.StartNewElements();

            _elements.ForEach<IInitializeElement>(x => x.InitializeElement());

            foreach (ObjectContainer l_container in l_objects)
            {
                l_container.Initialize();
            }

            _elements.ForEach<IEnableElement>(x => x.EnableElement());

            foreach (ObjectContainer l_container in l_objects)
            {
                l_container.Enable();
            }

            ContainerRunner.Create("Scene Container", Tick, () =>
            {
                _elements.ForEach<IDisableElement>(x => x.DisableElement());
                _elements.ForEach<IDisposeElement>(x => x.DisposeElement());
            });
        }

        public T InstantiatePrefabForManager<T>(GameObject p_prefab) where T : class
        {
            GameObject l_gameObject = UnityEngine.Object.Instantiate(p_prefab);
            l_gameObject.SetActive(true);

            ObjectContainer l_container = l_gameObject.GetComponent<ObjectContainer>();

            if (l_container == null)
            {
                Debug.LogError($"Prefab \"{p_prefab.name}\" has no object container!");
                return null;
            }

            _objects.Add(l_container);
            l_container.Install(this);
            l_container.Initialize();
            l_container.Enable();

            return l_container.GetElement<T>();
        }

        /// <summary>
        /// Called by a destroyed object container.
        /// </summary>
        internal void RemoveObject(ObjectContainer p_container)
        {
            _objects.Remove(p_container);
        }

        private void Tick()
        {
            _elements.ForEach<ITickElement>(x => x.TickElement());

            foreach (ObjectContainer l_container in _objects.ToArray())
            {
                l_container.Tick();
            }
        }
    }
}
