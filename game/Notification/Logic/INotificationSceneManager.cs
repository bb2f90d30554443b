using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Notification.Logic
{
    /// <summary>
    /// Shows notifications to the player.
    /// </summary>
    public interface INotificationSceneManager : ILogicManager<ISceneContainer>
    {
        void Print(Notification p_notification);
    }
}
