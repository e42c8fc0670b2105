namespace NGameProcess.NField.NFunction.NAction
{
	/// <summary>
	/// Shared checks of the action steps.
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// True while the agent is moved by control handed to it (auto hunt, navigation) rather
		/// than by the player's input: its steps then run here without asking the player. An agent
		/// without a control of its own (a monster, an NPC) is always moved so, by the server.
		/// </summary>
		public static bool IsAI(NGameObject.NObject.NField.Agent agent)
		{
			if (null == agent || null == agent.LogicAgent)
				return false;

			Logic.NFeature.NProperty.Control control = agent.LogicAgent.Property.Control;
			return null == control || control.Enable;
		}
	}
}
