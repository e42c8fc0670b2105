/*
 * When Construct is called, registers one Chaotic and one Tribe strategy instance with the battle
 * rule type register.
 */
using Swift.Infra.NFlyweight;
using Logic.NPerform.NLogic.NChecker.NRule;


namespace Logic.NPerform.NLogic.NChecker.NRule
{
	static class Facade
	{
		public static void Construct()
		{
			Logic.NTable.NFlyweight.NBattle.Rule.Static.Instance.TypeRegister.Regist(new Chaotic());
			Logic.NTable.NFlyweight.NBattle.Rule.Static.Instance.TypeRegister.Regist(new Tribe());
		}
	}
}
