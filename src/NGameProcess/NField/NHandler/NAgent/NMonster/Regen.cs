/*
 * Monster respawn state that hands entry, exit and update to shared Common routines. It repeats
 * while an update reports a changed dummy, and otherwise moves to Live.
 */
using NGameObject.NObject.NField;
using AgentObject = NGameObject.NObject.NField.AgentObject;

namespace NGameProcess.NField.NHandler.NAgent.NMonster
{
	public class Regen : AgentObject.IState
	{
		public bool IsPending
		{
			get { return false; }
		}

		public void OnEntry(Agent agent)
		{
			Common.RegenEntry(agent);
		}

		public void OnExit(Agent agent)
		{
			Common.RegenExit(agent);
		}

		public AgentObject.IState OnLeave(Agent agent)
		{
			return null;
		}

		public AgentObject.IState OnUpdate(Agent agent)
		{
			bool changedDummy = false;
			Common.RegenUpdate(agent, out changedDummy);

			// A changed dummy keeps this state for at least one more update.
			if (changedDummy)
			{
				return this;
			}

			return Static.Instance.Live;
		}
	}
}
