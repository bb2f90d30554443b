// Stand-in for the studio framework's coroutine runner interface.
using System.Collections;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Management.Logic
{
    /// <summary>
    /// Runs coroutines for objects that are not MonoBehaviours.
    /// </summary>
    public interface ICoroutinesProjectManager : ILogicManager<IProjectContainer>
    {
        void StartCoroutine(IEnumerator p_routine, object p_owner);
    }
}
