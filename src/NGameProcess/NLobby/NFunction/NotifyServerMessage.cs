namespace NGameProcess.NLobby.NFunction
{
	using ClientLogic.Table.NFlyweight.NLanguage;
	using ClientLogic.Table.NFlyweight.NMessage;
	using UnityEngine;

	/// <summary>
	/// Server failure notices in the lobby.
	/// </summary>
	public static class NotifyServerMessage
	{
		/// <summary>
		/// Shows the language message keyed by the error code ("0x" and eight hex digits) in the
		/// icon and color of its FailType row, red without one. An error with no message shows the
		/// protocol and error codes instead.
		/// </summary>
		public static void FailMessage(uint errorCode, uint packetCode = 0)
		{
			NGameObject.NControl.SystemMsg control = NGameObject.NObject.Static.Instance.Lobby.SystemMsg.Control;
			string messageKey = string.Format("0x{0}", errorCode.ToString("X8"));

			if (Language.Static.Instance.Container.SearchCode(messageKey) == null) {
				control.Notify(string.Empty, string.Format("0x{0} / 0x{1}", packetCode.ToString("X8"), errorCode.ToString("X8")), Color.red);
				return;
			}

			string prefixIcon = string.Empty;
			Color textColor = Color.red;
			FailType.Flyweight failTypeFlyweight;
			if (FailType.Static.Instance.ServerContainer.TryGetValue(messageKey, out failTypeFlyweight) == true) {
				prefixIcon = failTypeFlyweight.MessageType.Flyweight.PrefixIcon.Value;
				textColor = failTypeFlyweight.MessageType.Flyweight.Color.Value;
			}
			control.Notify(prefixIcon, Language.Static.Instance.GetMessage(messageKey), textColor);
		}
	}
}
