using NGameObject.NObject.NField;
using AgentObject = NGameObject.NObject.NField.AgentObject;

namespace NGameProcess.NField.NHandler.NAgent.NMonster
{
	/// <summary>
	/// First state of a new monster: it goes straight to the respawn state, which passes on to
	/// Live at once when the monster is not respawning.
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
			return Static.Instance.Regen;
		}
	}
}
