using NGameObject.NObject.NField;
using AgentObject = NGameObject.NObject.NField.AgentObject;

namespace NGameProcess.NField.NHandler.NAgent.NStuff
{
	/// <summary>
	/// First state of a dropped stuff: it drops at once.
	/// </summary>
	public class Init : AgentObject.IState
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
			return Static.Instance.Drop;
		}
	}
}
