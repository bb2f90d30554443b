/*
 * Answers movement requests by polling every subscriber of the matching veto event in turn. Jump
 * and camera rotation only report the answer; a speed change also stores the new speed when
 * allowed. Reset sets walking without asking any subscriber.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Movement.Data;

namespace ElleLia.VF.Movement.Logic
{
    /// <summary>
    /// Player movement manager asking its veto delegates before each action.
    /// </summary>
    public class MovementPlayerManager : LogicManager<IObjectContainer>, IMovementPlayerManager
    {
        public event Func<bool> CanJumpDel;
        public event Func<MoveSpeed, bool> CanChangeMoveSpeedDel;
        public event Func<bool> CanRotateCamera;

        public MoveSpeed CurrentMoveSpeed { get; private set; } = MoveSpeed.Walk;

        public MovementPlayerManager(IObjectContainer p_container) : base(p_container) { }

        public void InitializeElement() { }

        public void Reset()
        {
            CurrentMoveSpeed = MoveSpeed.Walk;
        }

        public bool TryJump()
        {
            return AllAllow(CanJumpDel);
        }

        public bool TryChangeMoveSpeed(MoveSpeed p_speed)
        {
            if (CanChangeMoveSpeedDel != null)
            {
                // Stops at the first veto, so later subscribers are not called and the speed stays
                // unchanged.
                foreach (Func<MoveSpeed, bool> l_check in CanChangeMoveSpeedDel.GetInvocationList())
                {
                    if (!l_check(p_speed))
                        return false;
                }
            }

            // With no subscribers any speed is accepted.
            CurrentMoveSpeed = p_speed;
            return true;
        }

        public bool TryRotateCamera()
        {
            return AllAllow(CanRotateCamera);
        }

        private static bool AllAllow(Func<bool> p_checks)
        {
            // No subscribers means nothing objects, so the action is allowed.
            if (p_checks == null)
                return true;

            // Each delegate is called separately, since invoking a multicast Func would return
            // only the last result; the loop returns false at the first refusal.
            foreach (Func<bool> l_check in p_checks.GetInvocationList())
            {
                if (!l_check())
                    return false;
            }

            return true;
        }
    }
}
