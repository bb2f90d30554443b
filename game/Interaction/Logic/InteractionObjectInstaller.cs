using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// Installs the interaction manager on an object that starts interactions (the player).
    /// </summary>
    public class InteractionObjectInstaller : ObjectContainerInstaller
    {
        public override void Install()
        {
            new InteractionObjectManager(Container);
        }
    }
}
