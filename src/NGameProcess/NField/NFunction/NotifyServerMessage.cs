namespace NGameProcess.NField.NFunction
{
	using ClientLogic.Table.NFlyweight.NLanguage;
	using ClientLogic.Table.NFlyweight.NMessage;
	using UnityEngine;

	/// <summary>
	/// Server failure notices on the field, shown like the lobby's: the language message keyed by
	/// the error code in the colour and icon of its fail type.
	/// </summary>
	public static class NotifyServerMessage
	{
		/// <summary>
		/// An error code without a message shows the code itself.
		/// </summary>
		public static void FailMessage(uint errorCode)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.SystemMsg || null == field.SystemMsg.Control)
				return;

			NGameObject.NControl.SystemMsg control = field.SystemMsg.Control;
			string messageKey = string.Format("0x{0}", errorCode.ToString("X8"));
			if (null == Language.Static.Instance.Container.SearchCode(messageKey))
			{
				control.Notify(string.Empty, messageKey, Color.red);
				return;
			}

			string prefixIcon = string.Empty;
			Color textColor = Color.red;
			FailType.Flyweight failTypeFlyweight;
			if (FailType.Static.Instance.ServerContainer.TryGetValue(messageKey, out failTypeFlyweight))
			{
				prefixIcon = failTypeFlyweight.MessageType.Flyweight.PrefixIcon.Value;
				textColor = failTypeFlyweight.MessageType.Flyweight.Color.Value;
			}

			control.Notify(prefixIcon, Language.Static.Instance.GetMessage(messageKey), textColor);
		}
	}
}
