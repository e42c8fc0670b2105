/*
 * Holds a static Update check that returns false for any flyweight without reading it.
 */
using Swift.Infra.NFlyweight;
using Logic.NFeature;
using Logic.NTable.NFlyweight.NBattle;

namespace Logic.NPerform.NLogic.NChecker
{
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
