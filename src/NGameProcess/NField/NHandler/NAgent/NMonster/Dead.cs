using NGameObject.NObject;
using NGameObject.NObject.NField;
using AgentObject = NGameObject.NObject.NField.AgentObject;

namespace NGameProcess.NField.NHandler.NAgent.NMonster
{
	/// <summary>
	/// Death state: stays until the death animation plus the zombie time have passed in scaled
	/// game time, then ends, as the corpse state does with its own info.
	/// </summary>
	public class Dead : AgentObject.IState
	{
		public bool IsPending
		{
			get { return false; }
		}

		public void OnEntry(Agent agent)
		{
			agent.Creature.DeadInfo.Accum = 0;
			agent.Creature.DeadState = Creature.EDeadState.Dead;
		}

		public void OnExit(Agent agent)
		{
		}

		public AgentObject.IState OnLeave(Agent agent)
		{
			return this;
		}

		public AgentObject.IState OnUpdate(Agent agent)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			float timeScale = field.TimeSlow.Active ? field.TimeSlow.TimeScale : 1;
			agent.Creature.DeadInfo.Accum += UnityEngine.Time.deltaTime * timeScale;

			// Both lengths are in milliseconds.
			if (agent.Creature.DeadInfo.Accum < (agent.Creature.DeadInfo.AnimLength + agent.Creature.DeadInfo.ZombieTimeLength) / 1000f)
			{
				return this;
			}
			return null;
		}
	}
}
