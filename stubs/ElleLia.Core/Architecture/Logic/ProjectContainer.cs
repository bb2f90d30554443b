// Stand-in for the studio framework's project container: project managers, databases and the current scene.
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Container for the whole program; its elements tick every frame.
    /// </summary>
    public class ProjectContainer : IProjectContainer
    {
        private readonly ElementCollection _elements = new ElementCollection();
        private readonly DatabasesContainer _databases;

        /// <summary>
        /// Number of elements already initialized and enabled.
        /// </summary>
        private int _startedCount;

        public ProjectContainer(params ScriptableObject[] p_databases)
        {
            _databases = new DatabasesContainer(p_databases);
            ContainerRunner.Create("Project Container", () => _elements.ForEach<ITickElement>(x => x.TickElement()));
        }

        public IObjectContainer Player => Scene?.Objects.FirstOrDefault(x => x.GameObject != null && x.GameObject.CompareTag("Player"));

        public IDatabasesContainer Databases => _databases;

        public ISceneContainer Scene { get; internal set; }

        public T GetElement<T>(bool p_required = true) where T : class => _elements.Get<T>(p_required, "project");

        public IEnumerable<T> GetElements<T>() where T : class => _elements.GetAll<T>();

        public void AddElement(object p_element) => _elements.Add(p_element);

        /// <summary>
        /// Initializes then enables the elements added since the last call (a scene start calls it).
        /// </summary>
        internal void StartNewElements()
        {
            int l_from = _startedCount;
            _startedCount = _elements.Count;

            _elements.ForEach<IInitializeElement>(x => x.InitializeElement(), l_from);
            _elements.ForEach<IEnableElement>(x => x.EnableElement(), l_from);
        }
    }
}
