// Stand-in for the studio framework's project container: project-wide managers, databases, current scene.
namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// Container living for the whole program.
    /// </summary>
    public interface IProjectContainer : IContainer
    {
        /// <summary>
        /// Object container of the current scene whose GameObject is tagged "Player".
        /// </summary>
        IObjectContainer Player { get; }

        IDatabasesContainer Databases { get; }

        /// <summary>
        /// The current scene.
        /// </summary>
        ISceneContainer Scene { get; }
    }
}
