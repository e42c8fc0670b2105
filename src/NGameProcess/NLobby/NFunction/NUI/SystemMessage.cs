namespace NGameProcess.NLobby.NFunction.NUI
{
	using ClientLogic.Table.NFlyweight.NLanguage;
	using ClientLogic.Table.NFlyweight.NMessage;

	/// <summary>
	/// Lobby system messages, shown on the lobby's SystemMsg control (the title has its own).
	/// </summary>
	public static class SystemMessage
	{
		/// <summary>
		/// Shows the message of a SystemMessage table code in its type's icon and color; a code
		/// missing from the table shows nothing.
		/// </summary>
		public static void Notify(string systemMessageCode)
		{
			var targetFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.Search(systemMessageCode)
				as ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight;
			if (targetFlyweight == null) {
				return;
			}

			Notify(Language.Static.Instance.GetMessage(systemMessageCode), targetFlyweight.MessageType.Flyweight);
		}

		/// <summary>
		/// Shows a text built by the caller in the icon and color of the message type.
		/// </summary>
		public static void Notify(string text, MessageType.Flyweight type)
		{
			NGameObject.NObject.Static.Instance.Lobby.SystemMsg.Control.Notify(type.PrefixIcon.Value, text, type.Color.Value);
		}
	}
}
