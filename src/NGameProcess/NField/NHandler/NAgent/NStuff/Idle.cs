using NGameObject.NObject.NField;
using AgentObject = NGameObject.NObject.NField.AgentObject;

namespace NGameProcess.NField.NHandler.NAgent.NStuff
{
	/// <summary>
	/// The stuff lies on the ground until it is picked up.
	/// </summary>
	public class Idle : AgentObject.IState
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
		}

		public AgentObject.IState OnLeave(Agent agent)
		{
			return null;
		}

		public AgentObject.IState OnUpdate(Agent agent)
		{
			if (agent.Stuff.Pickup)
			{
				return Static.Instance.Pick;
			}
			return this;
		}
	}
}
