using NGameObject.NObject.NField.NAgent;

namespace NGameProcess.NField.NFunction.NAction.NBase
{
    /// <summary>
    /// Base updater with no movement of its own: the walker stays where it is.
    /// </summary>
    public class None : IUpdater, IBase
    {
        public None() { }

        public BaseAfter Update(ulong tick,
                                NGameObject.NObject.NField.NAgent.Action action,
                                bool isJumping)
        {
            return new BaseAfter(false, action.Walker.Relative.x, action.Walker.Relative.y, action.Stock.Base.LookDirection);
        }
    }
}
