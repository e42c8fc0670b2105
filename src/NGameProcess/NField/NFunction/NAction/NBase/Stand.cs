/*
 * Holds the standing base state, which pins an agent at a fixed x, and the shared updater
 * instances for the base states. Set builds the logic Stand record and installs it on the action
 * together with Static.Stand. Update then returns that recorded x with no vertical offset and
 * never reports an end. The agent therefore stays put until another base state replaces it.
 */
using System;

using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;

namespace NGameProcess.NField.NFunction.NAction.NBase
{
    public class Stand : IUpdater, IBase
    {
        public Stand() { }

        /// <summary>
        /// Records the stand position and facing as of tick; motionIndex and a fixed false are
        /// passed into the logic record unchanged.
        /// </summary>
        public static void Set(NGameObject.NObject.NField.NAgent.Action action,
                               ulong tick,
                               int x,
                               bool direction,
                               ushort motionIndex)
        {
            var logicStand = Logic.NFeature.NProperty.NAction.NBase.Stand.Create(tick,
                                                                                 x,
                                                                                 direction,
                                                                                 motionIndex,
                                                                                 false);
            action.SetBase(logicStand, Static.Stand);
        }

        public BaseAfter Update(ulong tick,
                                NGameObject.NObject.NField.NAgent.Action action,
                                bool isJumping)
        {
            var logicStand = action.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.Stand;
            // The stored FromX is returned instead of the walker's current x, so any drift is
            // pulled back to the stand point on each update.
            var after = new BaseAfter(false, logicStand.FromX, 0, logicStand.MotionDirection);
            return after;
        }
    }

    /// <summary>
    /// Single shared instances of the base updaters, which the Set methods pass to SetBase. The
    /// updaters shown here keep no fields of their own and read all per-agent data from the action,
    /// so one instance serves every agent.
    /// </summary>
    public static class Static
    {
        private static Stand stand = new Stand();
        private static MoveDirection moveDirection = new MoveDirection();
        private static MoveTo moveTo = new MoveTo();
        private static Vertical vertical = new Vertical();
        private static SkillDistance skillDistance = new SkillDistance();
        private static Knockback knockback = new Knockback();
        private static SkillDirection skillDirection = new SkillDirection();
        private static None none = new None();

        public static Stand Stand { get { return stand; } }
        public static MoveDirection MoveDirection { get { return moveDirection; } }
        public static MoveTo MoveTo { get { return moveTo; } }
        public static Vertical Vertical { get { return vertical; } }
        public static SkillDistance SkillDistance { get { return skillDistance; } }
        public static Knockback Knockback { get { return knockback; } }
        public static SkillDirection SkillDirection { get { return skillDirection; } }
        public static None None { get { return none; } }
    }
}
