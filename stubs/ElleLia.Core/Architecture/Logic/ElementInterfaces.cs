// Stand-in for the studio framework's element life-cycle interfaces, called by the containers.
namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Called once after every element of the scene was built.
    /// </summary>
    public interface IInitializeElement
    {
        void InitializeElement();
    }

    /// <summary>
    /// Called after initialization.
    /// </summary>
    public interface IEnableElement
    {
        void EnableElement();
    }

    /// <summary>
    /// Called when the container is destroyed, before disposal.
    /// </summary>
    public interface IDisableElement
    {
        void DisableElement();
    }

    /// <summary>
    /// Called every frame.
    /// </summary>
    public interface ITickElement
    {
        void TickElement();
    }

    /// <summary>
    /// Called last when the container is destroyed.
    /// </summary>
    public interface IDisposeElement
    {
        void DisposeElement();
    }
}
