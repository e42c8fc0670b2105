/*
 * Builds and refreshes a chat row for the player's own message. The row gets the message, channel
 * text, formatted time and type color, then any shown item, and is then sorted.
 */
using System;
using ChatMessageData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using ChatListItem = NGameObject.NControl.NChat.ChatListItem;

namespace NGameProcess.NField.NFunction.NChat.NMessage
{
	/// <summary>
	/// A row of the player's own message; a whisper names whom it went to.
	/// </summary>
	public class MyMessage : IMessage
	{
		public void Build(ChatListItem listItem, ChatMessageData chatData)
		{
			Common.Keep(listItem, chatData);
			// A non-whisper message passes an empty channel.
			string channel = chatData.Whisper.IsWhisperMessage ? chatData.Whisper.ToName : string.Empty;
			var color = Common.Color(chatData.Type);
			listItem.MyMessage.SetData(chatData.Msg, channel, Common.Time(chatData.ReceiveTime), color);
			listItem.MyMessage.SetShowItem(chatData.ShowItem, color);
			listItem.MyMessage.Sort();
		}

		public void UpdateTime(ChatListItem listItem, DateTime receiveTime)
		{
			// Only the time text is refreshed, and the rest of the row is left as built.
			listItem.MyMessage.TextTime.SetText(Common.Time(receiveTime), true);
		}
	}
}
