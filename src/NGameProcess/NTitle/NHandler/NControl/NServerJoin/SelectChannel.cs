namespace NGameProcess.NTitle.NHandler.NControl.NServerJoin
{
	using NBase.NObject;

	/// <summary>
	/// チャンネルリストの項目 (DevelopAway mode only).
	/// </summary>
	public class SelectChannel : IHandler
	{
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		/// <summary>
		/// 離した: the pressed channel becomes the selection, the list is redrawn to mark it, and the
		/// join popup opens with the channel's name.
		/// </summary>
		public void OnUp()
		{
			NGameObject.NControl.ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
			var item = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NServerJoin2.ChannelListItem;

			// The name is read first: the redraw removes this item from the list.
			control.JoinPopup.Name.SetText(item.NameText.Label.text, false);
			control.ChannelList.SelectChannel = item.Channel;
			NGameProcess.NTitle.NFunction.ServerJoin.RefreshChannelList();
			control.JoinPopup.gameObject.SetActive(true);
		}
	}
}
