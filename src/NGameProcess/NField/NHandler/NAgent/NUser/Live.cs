using NGameObject.NObject.NField;
using AgentObject = NGameObject.NObject.NField.AgentObject;

namespace NGameProcess.NField.NHandler.NAgent.NUser
{
	/// <summary>
	/// Alive state of a user: it turns into the tomb when the user dies.
	/// </summary>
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
		}

		public AgentObject.IState OnLeave(Agent agent)
		{
			return null;
		}

		public AgentObject.IState OnUpdate(Agent agent)
		{
			return agent.ActionNew.IsDead ? (AgentObject.IState)Static.Instance.Tomb : this;
		}
	}
}
