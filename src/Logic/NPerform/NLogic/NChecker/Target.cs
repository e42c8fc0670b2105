using Swift.Infra.NFlyweight;
using Swift.Infra.TypeTransform;
using Logic.NFeature;
using Logic.NTable.NFlyweight.NActor;
using Logic.NTable.NFlyweight.NBattle;
using Logic.NNetwork.NDictionary;
using Logic.NTable.NFlyweight.NBattle.Target;
using Logic.NTable.NFlyweight.NBattle.Tribe;
using Logic.NTable.NFlyweight.NBattle.Effect;
using Logic.NTable.NFlyweight.NBattle.Attach;
using Logic.NTable.NFlyweight.NSkill.Skill;

namespace Logic.NPerform.NLogic.NChecker
{
	/// <summary>
	/// Target checker whose Update always returns false, whatever flyweight it is given.
	/// </summary>
	public class Target
	{
        #region Lifetime

        public Target()
        {
        }

        #endregion

        public static bool Update(Logic.NTable.NFlyweight.NBattle.Target.Flyweight flyweight)
        {
			return false;
        }
    }
}
