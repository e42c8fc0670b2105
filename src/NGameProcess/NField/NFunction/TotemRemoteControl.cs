namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// The totem the player summoned is the one the remote control moves: it is taken when the
	/// totem enters the world and let go when it leaves or its object is gone.
	/// </summary>
	public static class TotemRemoteControl
	{
		public static void CaptureControl(Logic.NFeature.IAgent agent)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Logic.NFeature.NAgent.Totem totem = agent as Logic.NFeature.NAgent.Totem;
			if (null == field || null == totem)
				return;

			// Only the player's own totem answers the remote control.
			if (totem.Property.TotemMaster.MasterHandle != Logic.Static.Entity.User.Handle)
				return;

			field.TotemRemoteControl.Clear();
			field.TotemRemoteControl.Target = agent;
		}

		public static void ReleaseControl(Logic.NFeature.IAgent agent)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.TotemRemoteControl.Target)
				return;

			if (field.TotemRemoteControl.Target.Handle != agent.Handle)
				return;

			field.TotemRemoteControl.Clear();
		}

		/// <summary>
		/// A target whose field object has been destroyed is let go.
		/// </summary>
		public static void Update()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.TotemRemoteControl || null == field.TotemRemoteControl.Target)
				return;

			NGameObject.NObject.NField.Agent agent = field.TotemRemoteControl.Target.Pair as NGameObject.NObject.NField.Agent;
			if (null != agent && null == agent.gameObject)
				field.TotemRemoteControl.Clear();
		}
	}
}
