using ChatMessageData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using ChatListItem = NGameObject.NControl.NChat.ChatListItem;
using Type = NGameObject.NControl.NChat.Type;

namespace NGameProcess.NField.NFunction.NChat.NMessage
{
	/// <summary>
	/// What the message rows share: the row keeps its message's data, the colour follows the
	/// chat type, and the time reads hours and minutes.
	/// </summary>
	public static class Common
	{
		public static void Keep(ChatListItem listItem, ChatMessageData chatData)
		{
			listItem.DataDictionaryKey = chatData.Key;
			listItem.Type = chatData.Type;
			listItem.CharNo = chatData.CharNo;
			listItem.AgentHandle = chatData.AgentHandle;
			listItem.ReceiveTime = chatData.ReceiveTime;
		}

		public static UnityEngine.Color Color(Type type)
		{
			switch (type)
			{
				case Type.Whisper: return ChatListItem.FONT_WHISPER;
				case Type.Party: return ChatListItem.FONT_PARTY;
				case Type.Guild: return ChatListItem.FONT_GUILD;
			}
			return ChatListItem.FONT_NORMAL;
		}

		/// <summary>
		/// The sprite of a chat type's icon, named after the type in the chat atlas
		/// (Type.Whisper: "chat_icon_whisper").
		/// </summary>
		public static string GetTypeIconName(Type type)
		{
			return "chat_icon_" + type.ToString().ToLowerInvariant();
		}

		public static string Time(System.DateTime receiveTime)
		{
			return receiveTime.ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
