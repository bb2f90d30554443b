// Stand-in for the studio framework's presentation installer: runs after the logic installers of its object.
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.Core.Architecture.Presentation
{
    /// <summary>
    /// Installer of presentation managers, run after every logic installer; needs a <typeparamref name="TLogicInstaller"/>
    /// on the same GameObject.
    /// </summary>
    public abstract class PresentationInstaller<TLogicInstaller> : ObjectContainerInstaller where TLogicInstaller : ObjectContainerInstaller
    {
        internal override bool IsPresentation => true;

        /// <summary>
        /// Only checks that the logic installer is present.
        /// </summary>
        public override void Install()
        {
            if (GetComponent<TLogicInstaller>() == null)
            {
                Debug.LogError($"{GetType().Name} on \"{gameObject.name}\" needs a {typeof(TLogicInstaller).Name}!");
            }
        }
    }
}
