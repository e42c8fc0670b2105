using NGameObject.NObject.NField.NAgent;

namespace NGameProcess.NField.NFunction.NAction.NBase
{
    /// <summary>
    /// Base updater while a skill turns the agent: it holds its place facing LookDirection and
    /// ends when the skill ends.
    /// </summary>
    public class SkillDirection : IUpdater, IBase
    {
        public SkillDirection() { }

        public BaseAfter Update(ulong tick,
                                NGameObject.NObject.NField.NAgent.Action action,
                                bool isJumping)
        {
            var logicSkillDirection = action.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.SkillDirection;
            bool isEnd = tick >= logicSkillDirection.SkillEndTick;
            return new BaseAfter(isEnd, action.Walker.Relative.x, 0, logicSkillDirection.LookDirection);
        }
    }
}
