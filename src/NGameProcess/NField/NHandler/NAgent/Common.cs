using NGameObject.NObject;
using NGameObject.NObject.NField;

namespace NGameProcess.NField.NHandler.NAgent
{
	/// <summary>
	/// Steps the agent states share.
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// While the agent stands in its regen action, the creature plays the regen animation with
		/// the dummy's regen settings; without them it plays none.
		/// </summary>
		public static void RegenEntry(Agent agent)
		{
			agent.Creature.RegenInfo = null;
			ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = agent.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
			if (null == dummy || dummy.Regen.Null || false == agent.IsRegen)
			{
				return;
			}

			Creature.TRegenInfo info = new Creature.TRegenInfo();
			info.AnimName = Logic.NConfig.StandAction.GetName(Logic.NConfig.Static.StandAction.Regen);
			info.AnimLength = dummy.Regen.TotalTime;
			info.VisibleTimeLength = dummy.Regen.VisibleTime;
			info.FromTick = (int)Logic.Static.Entity.ServerTick;
			info.EndTick = info.FromTick + dummy.Regen.TotalTime;
			info.Effect = dummy.Regen.Fx;
			agent.Creature.RegenInfo = info;
		}

		public static void RegenExit(Agent agent)
		{
			agent.Creature.RegenInfo = null;
		}

		/// <summary>
		/// The regen goes on while the agent's action is still the regen stand.
		/// </summary>
		public static void RegenUpdate(Agent agent, out bool changedDummy)
		{
			changedDummy = agent.IsRegen;
		}
	}
}
