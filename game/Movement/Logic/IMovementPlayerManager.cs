using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Movement.Data;

namespace ElleLia.VF.Movement.Logic
{
    /// <summary>
    /// The player's movement. Other systems veto jumps, speed changes and camera rotation by
    /// subscribing delegates; an action happens only when every subscriber returns true.
    /// </summary>
    public interface IMovementPlayerManager : ILogicManager<IObjectContainer>
    {
        event Func<bool> CanJumpDel;
        event Func<MoveSpeed, bool> CanChangeMoveSpeedDel;
        event Func<bool> CanRotateCamera;

        MoveSpeed CurrentMoveSpeed { get; }

        /// <summary>
        /// Stops the current movement: the speed goes back to walking.
        /// </summary>
        void Reset();

        bool TryJump();
        bool TryChangeMoveSpeed(MoveSpeed p_speed);
        bool TryRotateCamera();
    }
}
