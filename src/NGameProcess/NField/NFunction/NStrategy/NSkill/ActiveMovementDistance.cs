/*
 * Reads the movement distance of the activator of the skill state at stateOrder, using the base
 * class's default format because Format is not overridden.
 */
using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// The distance the state's activator moves the user.
    /// </summary>
    class ActiveMovementDistance : ValueDescription
    {
        public override string Type
        {
            get
            {
                return "ActiveMovementDistance";
            }
        }

        protected override int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex)
        {
            var state = State(skill, stateOrder);
            // Without the int? cast, the conditional could not join null with the int distance.
            return (null == state || null == state.Activator) ? (int?)null : state.Activator.MovementDistance;
        }
    }
}
