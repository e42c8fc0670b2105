/*
 * Moves an agent vertically at a constant speed for a fixed maximum distance. Set stores the start
 * tick, y, speed and direction in a logic Vertical record bound to Static.Vertical. Each Update
 * advances the walker's relative y by the speed times the ticks since the last update. It reports
 * the move ended once the total distance since FromTick reaches the record's MaxDistance.
 */
using System;

using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;

namespace NGameProcess.NField.NFunction.NAction.NBase
{
    public class Vertical : IUpdater, IBase
    {
        public Vertical() { }

        public static void Set(NGameObject.NObject.NField.NAgent.Action action,
                               ulong tick,
                               int y,
                               bool direction,
                               int speed)
        {
            var logicVertical = Logic.NFeature.NProperty.NAction.NBase.Vertical.Create(tick,
                                                                                       y,
                                                                                       speed,
                                                                                       direction);
            action.SetBase(logicVertical, Static.Vertical);
        }

        /// <summary>
        /// Exposes the stored speed so callers can read it without casting the base record
        /// themselves.
        /// </summary>
        public float GetDirectionSpeed(NGameObject.NObject.NField.NAgent.Action action)
        {
            var logicVertical = action.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.Vertical;
            return logicVertical.DirectionSpeed;
        }

        public BaseAfter Update(ulong tick,
                                NGameObject.NObject.NField.NAgent.Action action,
                                bool isJumping)
        {
            var logicVertical = action.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.Vertical;

            // The step is driven by the ticks since the last update, with speed divided by 1000:
            // 200 ticks at speed 300 give 60.
            ulong elapsed = tick - action.LastUpdateTick;
            var distance = (int)elapsed * logicVertical.DirectionSpeed / 1000f;
            float x = 0f;
            // Direction true adds the step to y and false subtracts it; the local named x holds
            // this new y.
            if (true == logicVertical.Direction)
            {
                x = action.Walker.Relative.y + distance;
            }
            else
            {
                x = action.Walker.Relative.y - distance;
            }
            // Ends once the whole move since FromTick has covered MaxDistance.
            if ((int)(tick - logicVertical.FromTick) * logicVertical.DirectionSpeed / 1000f >= Logic.NFeature.NProperty.NAction.NBase.Vertical.MaxDistance)
            {
                // The new y is still returned alongside the end flag, so the final step is
                // applied; x stays at the walker's current value.
                var after = new BaseAfter(true, action.Walker.Relative.x, x, logicVertical.Direction);
                return after;
            }
            else
            {
                var after = new BaseAfter(false, action.Walker.Relative.x, x, logicVertical.Direction);
                return after;
            }
        }
    }
}
