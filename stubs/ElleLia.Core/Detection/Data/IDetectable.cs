// Stand-in for the studio framework's detectable interface (objects a sensor can find).
using UnityEngine;

namespace ElleLia.Core.Detection.Data
{
    /// <summary>
    /// Something a sensor can detect.
    /// </summary>
    public interface IDetectable
    {
        Transform DetectableTransform { get; }

        Transform RootTransform { get; }
    }
}
