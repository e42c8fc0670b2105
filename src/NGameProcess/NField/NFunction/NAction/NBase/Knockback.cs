using NGameObject.NObject.NField.NAgent;

namespace NGameProcess.NField.NFunction.NAction.NBase
{
    /// <summary>
    /// Base updater for a knockback: the agent is pushed from FromX to ToX by ToTick, then stands.
    /// </summary>
    public class Knockback : IUpdater, IBase
    {
        public Knockback() { }

        public BaseAfter Update(ulong tick,
                                NGameObject.NObject.NField.NAgent.Action action,
                                bool isJumping)
        {
            var logicKnockBack = action.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.KnockBack;
            return MoveTo.Move(tick, logicKnockBack.FromTick, logicKnockBack.FromX, logicKnockBack.ToTick, logicKnockBack.ToX, logicKnockBack.LookDirection);
        }
    }
}
