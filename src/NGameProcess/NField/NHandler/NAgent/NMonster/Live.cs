/*
 * Monster state for a living creature. Each update creates an aggro mark once aggro exceeds 1,
 * unless the monster's dummy table data hides it. When the creature dies, the update moves to Dead
 * if death info exists, or else to Corpse.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField;
using AgentObject = NGameObject.NObject.NField.AgentObject;
using NGameObject.NObject.NField.NHud;

namespace NGameProcess.NField.NHandler.NAgent.NMonster
{
	public class Live : AgentObject.IState
	{
		public bool IsPending
		{
			get { return false; }
		}

		public void OnEntry(Agent agent)
		{
		}

		public void OnExit(Agent agent)
		{
            // Leaving this state removes any aggro mark that was shown while the monster was
            // alive.
            if (agent.AggroMark != null)
            {
                AggroMark.Destroy(agent);
            }
        }

		public AgentObject.IState OnLeave(Agent agent)
		{
			return null;
		}

		public AgentObject.IState OnUpdate(Agent agent)
        {
            // The mark is created only once, because the null check skips agents that already have
            // one.
            if (agent.AggroMark == null)
            {
                if (agent.LogicAgent.Property.Aggro.AggroValue > 1)
                {
                    ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyWeight = agent.LogicAgent.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                    if(dummyFlyWeight.Monster.HideAggroMark == false)
                    {
                        AggroMark.Create(agent);
					}
                }
            }
			if (agent.ActionNew.IsDead == false)
			{
				return this;
			}

			if (agent.Creature.DeadInfo != null)
			{
				return Static.Instance.Dead;
			}
			if (agent.Creature.CorpseInfo != null)
			{
				return Static.Instance.Corpse;
			}

			// A dead creature with neither death info nor corpse info stays in this state.
			return this;
		}
	}
}
