/*
 * Builds and refreshes a chat row for another player's message. It sets the output type and sizes
 * the name label before filling in the name, message, time, color and shown item, and then sorts
 * the row.
 */
using System;
using ChatMessageData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using ChatListItem = NGameObject.NControl.NChat.ChatListItem;

namespace NGameProcess.NField.NFunction.NChat.NMessage
{
	/// <summary>
	/// A row of another player's message or invitation, with the sender's name.
	/// </summary>
	public class OthersMessage : IMessage
	{
		public void Build(ChatListItem listItem, ChatMessageData chatData)
		{
			Common.Keep(listItem, chatData);
			var row = listItem.OthersMessage;
			var color = Common.Color(chatData.Type);
			row.SetOutputType(chatData.Type);
			// The name label is sized against the type icon width before the data is set.
			row.SetNameLabelSize(chatData.Name, ChatListItem.Type_Icon_Width);
			// The third argument is passed empty for these rows.
			row.SetData(chatData.Name, chatData.Msg, string.Empty, Common.Time(chatData.ReceiveTime), color);
			row.SetShowItem(chatData.ShowItem, color);
			row.Sort();
		}

		public void UpdateTime(ChatListItem listItem, DateTime receiveTime)
		{
			listItem.OthersMessage.TextTime.SetText(Common.Time(receiveTime), true);
		}
	}
}
