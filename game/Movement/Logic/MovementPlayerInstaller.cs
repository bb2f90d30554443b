using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Movement.Logic
{
    /// <summary>
    /// Installs the player's movement manager.
    /// </summary>
    public class MovementPlayerInstaller : ObjectContainerInstaller
    {
        public override void Install()
        {
            new MovementPlayerManager(Container);
        }
    }
}
