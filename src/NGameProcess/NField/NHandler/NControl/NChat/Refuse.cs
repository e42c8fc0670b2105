namespace NGameProcess.NField.NHandler.NControl.NChat
{
	using NGameProcess.NField.NFunction.NChat;

	/// <summary>
	/// Refuse button for an invitation shown in the chat window: tells the inviter's side no,
	/// then drops the entry like Accept does. The chat data must be set with SetChatData first.
	/// </summary>
	public class Refuse : NBase.NObject.IHandler
	{
		private NGameObject.NControl.NChat.ChatDataTree.ChatData chatData;

		public Refuse()
		{
		}
		public void SetChatData(NGameObject.NControl.NChat.ChatDataTree.ChatData chatData)
		{
			this.chatData = chatData;
		}

		public void OnDown()	{}
		public void OnLongDown(){}
		public void OnHover()	{}

		public void OnUp()
		{
			if (null == this.chatData)
				return;

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			switch (this.chatData.Type)
			{
			case NGameObject.NControl.NChat.Type.PartyInvite:
				Logic.NPerform.NGame.NParty.CN_Refusal.Send(this.chatData.CharNo);
				break;
			case NGameObject.NControl.NChat.Type.FriendInvite:
				Logic.NPerform.NGame.NUser.QA_FriendRefuse.Send(this.chatData.CharNo);
				break;
			case NGameObject.NControl.NChat.Type.GuildInvite:
				Logic.NPerform.NGame.NGuild.CN_InviteRefuse.Send(this.chatData.GuildInvite.GuildNo);
				break;
			case NGameObject.NControl.NChat.Type.EliteInvite:
				Logic.NPerform.NGame.NElite.CN_Refuse.Send(this.chatData.EliteInvite.InfraIndex, this.chatData.EliteInvite.WorldHandle);
				break;
			case NGameObject.NControl.NChat.Type.ExpeditionInvite:
				Logic.NPerform.NGame.NExpedition.CN_Refuse.Send(this.chatData.ExpeditionInvite.InfraIndex, this.chatData.ExpeditionInvite.ExpeditionNo);
				break;
			case NGameObject.NControl.NChat.Type.ThemaDungeonInvite:
				Logic.NPerform.NGame.NThemaDungeon.CN_Refuse.Send(this.chatData.ThemaDungeonInvite.InfraIndex, this.chatData.ThemaDungeonInvite.DungeonNo);
				break;
			}

			// 채팅 메시지 창을 닫고, 빠른 채팅창이 있으면 다음 빠른 채팅을 선택한다.
			Chat.Remove(this.chatData.Key);
			Chat.Close();
			field.Chat.Control.QuickChat.SubQuickChat();
		}
	}
}
