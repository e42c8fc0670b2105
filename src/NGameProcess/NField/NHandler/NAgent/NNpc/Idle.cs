using NGameObject.NObject.NField;
using AgentObject = NGameObject.NObject.NField.AgentObject;

namespace NGameProcess.NField.NHandler.NAgent.NNpc
{
	/// <summary>
	/// An NPC idles once it has appeared: this state never ends by itself.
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
			return this;
		}
	}
}
