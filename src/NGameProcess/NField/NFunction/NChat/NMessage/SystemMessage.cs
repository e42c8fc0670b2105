using System;
using ChatMessageData = NGameObject.NControl.NChat.ChatDataTree.ChatData;
using ChatListItem = NGameObject.NControl.NChat.ChatListItem;

namespace NGameProcess.NField.NFunction.NChat.NMessage
{
	/// <summary>
	/// A row of a notice from the game; it carries no time.
	/// </summary>
	public class SystemMessage : IMessage
	{
		public void Build(ChatListItem listItem, ChatMessageData chatData)
		{
			Common.Keep(listItem, chatData);
			listItem.SystemMessage.SetData(chatData.Msg);
			listItem.SystemMessage.Sort();
		}

		public void UpdateTime(ChatListItem listItem, DateTime receiveTime)
		{
			listItem.ReceiveTime = receiveTime;
		}
	}
}
