/*
 * Extra-action state built from a skill flyweight. Set wraps the flyweight in a logic Wings
 * record, runs the extra-change hook and installs it. Update reports the state finished while the
 * jump record says the agent is jumping, and unfinished otherwise.
 */
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NAgent;
using NPhysics.NMatrix;

namespace NGameProcess.NField.NFunction.NAction.NExtra
{
    public class Wings : IUpdater, IExtra
    {
        public Wings() { }

        public static void Set(NGameObject.NObject.NField.Agent agent,
                               Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight logicSkill)
        {
            var wings = Logic.NFeature.NProperty.NAction.NExtra.Wings.Create(logicSkill);

            NGameProcess.NField.NFunction.Common.OnChangeExtraAction(agent, wings);
            // This registers the Wings updater, so Wings.Update runs for this state.
            agent.ActionNew.SetExtra(wings,
                                     Static.Wings);
        }

        public ExtraAfter Update(ulong tick, NGameObject.NObject.NField.Agent agent)
        {
            // The result depends only on the jump record of agent.ActionNew, not on the Wings
            // record itself.
            if(false == agent.ActionNew.Stock.Jump.IsJumping)
            {
                var after = new ExtraAfter(false);
                return after;
            }

            var after2 = new ExtraAfter(true);
            return after2;
        }
    }
}
