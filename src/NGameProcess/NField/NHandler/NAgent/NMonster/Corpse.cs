/*
 * Monster state that keeps a dead creature as a corpse for a timed span. Entry resets the
 * accumulated time and marks the creature's dead state as Corpse. Each update adds scaled frame
 * time and returns null once the total reaches the animation length plus the zombie time.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField;
using AgentObject = NGameObject.NObject.NField.AgentObject;

namespace NGameProcess.NField.NHandler.NAgent.NMonster
{
	public class Corpse : AgentObject.IState
	{
		public bool IsPending
		{
			get { return false; }
		}

		public void OnEntry(Agent agent)
		{
			Creature creature = agent.Creature;
			creature.CorpseInfo.Accum = 0;
			creature.DeadState = Creature.EDeadState.Corpse;
		}

		public void OnExit(Agent agent)
		{}

		public AgentObject.IState OnLeave(Agent agent)
		{
			return this;
		}

		public AgentObject.IState OnUpdate(Agent agent)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			float timeScale = 1;
			if (field.TimeSlow.Active)
			{
				timeScale = field.TimeSlow.TimeScale;
			}

            // Frame time is multiplied by the field's time-slow scale while that is active, so
            // slowed time lengthens the corpse span.
            agent.Creature.CorpseInfo.Accum += UnityEngine.Time.deltaTime * timeScale;
			
			// Both lengths are stored in milliseconds; for example, AnimLength 1500 and
			// ZombieTimeLength 3000 keep this state for 4.5 scaled seconds.
			float animLength = agent.Creature.CorpseInfo.AnimLength / 1000f;
			float lengthSec = agent.Creature.CorpseInfo.ZombieTimeLength / 1000f;
			if (agent.Creature.CorpseInfo.Accum < animLength + lengthSec)
			{
				return this;
			}
			
			return null;
		}
	}
}
