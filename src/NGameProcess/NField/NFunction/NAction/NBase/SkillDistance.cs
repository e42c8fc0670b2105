/*
 * Moves an agent by a skill-driven horizontal displacement that grows linearly from FromTick to
 * ToTick until it covers ToDistance. Update reads the skill record from action.Stock.Base. It
 * works out how far the move should have progressed at the current tick and at the last update
 * tick. It then shifts the walker's relative x by only the difference, through Common.GetPosition,
 * and reports the move ended once the skill's end tick is reached.
 */
using System;

using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;

namespace NGameProcess.NField.NFunction.NAction.NBase
{
    public class SkillDistance : IUpdater, IBase
    {
        public SkillDistance() { }

        public BaseAfter Update(ulong tick,
                                NGameObject.NObject.NField.NAgent.Action action,
                                bool isJumping)

        {
            var skillDistance = action.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.SkillDistance;

            var evaluateTick = action.LastUpdateTick;
            // Before FromTick nothing has moved yet, so the last evaluated point is raised to
            // FromTick.
            if (evaluateTick < skillDistance.FromTick)
            {
                evaluateTick = skillDistance.FromTick;
            }
            var changeTick = tick;
            bool isEnd = false;
            // At or after the skill's end tick the move is treated as finished: progress jumps to
            // the full distance and the result carries the end flag.
            if (tick >= skillDistance.SkillEndTick)
            {
                changeTick = skillDistance.ToTick;
                isEnd = true;
            }
            // Ticks past ToTick are clamped, so the displacement never exceeds ToDistance.
            if (tick >= skillDistance.ToTick)
            {
                changeTick = skillDistance.ToTick;
            }

            var changeElapsed = changeTick > skillDistance.FromTick ? changeTick - skillDistance.FromTick : 0;
            var changeRequired = skillDistance.ToTick - skillDistance.FromTick;
            // A zero-length window would make the division below divide by zero, so x is returned
            // unchanged with no offset.
            if (0 == changeRequired)
            {
                var after = new BaseAfter(isEnd, action.Walker.Relative.x, 0, skillDistance.LookDirection);
                return after;
            }
            // Example: FromTick 1000, ToTick 1500, ToDistance 200 and tick 1250 give 250 / 500 of
            // 200, which is 100.
            float changeDiff = skillDistance.ToDistance * (int)changeElapsed / (float)changeRequired;

            if (evaluateTick >= skillDistance.ToTick)
            {
                evaluateTick = skillDistance.ToTick;
            }
            var evaluateElapsed = evaluateTick - skillDistance.FromTick;
            float evaluateDiff = (ulong)(skillDistance.ToDistance * (long)evaluateElapsed) / (float)changeRequired;

            // Only the part covered since the last update is applied, because the walker's x
            // already holds the earlier part; 100 now minus 60 at the last update moves 40 more.
            var adjustDiff = changeDiff - evaluateDiff;

            if (evaluateElapsed < 0)
            {
                Swift.Infra.Trace.Assert(false);
            }

            // The step is applied to the current x in the skill's Direction, while LookDirection
            // is reported separately for facing.
            var result = Common.GetPosition(action.Walker.Relative.x, skillDistance.Direction, adjustDiff);
            var resultAfter = new BaseAfter(isEnd, result, 0, skillDistance.LookDirection);
            return resultAfter;
        }
    }
}
