/*
 * Moves an agent along its facing direction each update, driven by a logic MoveDirection stock.
 * Set creates the stock from the tick, position, speed and direction, and installs it as the
 * action's base with the shared updater. Update moves the walker's current x by the distance
 * covered since the later of the last update and the move's start.
 */
using NGameObject.NObject.NField.NAgent;

namespace NGameProcess.NField.NFunction.NAction.NBase
{
    /// <summary>
    /// Base updater for walking in one direction at DirectionSpeed units per second, until another
    /// base replaces it.
    /// </summary>
    public class MoveDirection : IUpdater, IBase
    {
        public MoveDirection() { }

        public static void Set(NGameObject.NObject.NField.NAgent.Action action,
                               ulong tick,
                               int x,
                               bool direction,
                               int speed,
                               bool lookDirection)
        {
            var logicMoveDirection = Logic.NFeature.NProperty.NAction.NBase.MoveDirection.Create(tick,
                                                                                                 x,
                                                                                                 speed,
                                                                                                 direction,
                                                                                                 lookDirection);
            // The logic stock holds the move's data, and the shared Static.MoveDirection instance
            // is the updater that reads it.
            action.SetBase(logicMoveDirection, Static.MoveDirection);
        }

        public BaseAfter Update(ulong tick,
                                NGameObject.NObject.NField.NAgent.Action action,
                                bool isJumping)
        {
            var logicMoveDirection = action.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.MoveDirection;

            // Time before the move began does not count.
            var fromTick = action.LastUpdateTick;
            // Starting from the later tick keeps the time before the move began out of the
            // distance.
            if (fromTick < logicMoveDirection.FromTick)
                fromTick = logicMoveDirection.FromTick;
            // If no time has passed, the walker stays where it is.
            if (tick <= fromTick)
                return new BaseAfter(false, action.Walker.Relative.x, 0, logicMoveDirection.LookDirection);

            // Speed is per second and ticks are milliseconds: 200 per second over 50 ticks is 10.
            var distance = (int)(tick - fromTick) * logicMoveDirection.DirectionSpeed / 1000f;
            // The distance is applied from the current position in the stock's direction, so each
            // update adds only its own step.
            var x = Common.GetPosition(action.Walker.Relative.x, logicMoveDirection.Direction, distance);
            return new BaseAfter(false, x, 0, logicMoveDirection.LookDirection);
        }
    }
}
