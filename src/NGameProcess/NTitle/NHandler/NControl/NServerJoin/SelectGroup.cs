namespace NGameProcess.NTitle.NHandler.NControl.NServerJoin
{
	using ClientLogic.NXml;
	using NBase.NObject;

	/// <summary>
	/// サーバーグループリストの項目.
	/// </summary>
	public class SelectGroup : IHandler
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
		/// 離した: the pressed cell's group becomes the selection. In DevelopAway mode its channels
		/// are listed; otherwise the join popup opens with the group's name.
		/// </summary>
		public void OnUp()
		{
			NGameObject.NControl.ServerJoin2 control = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;
			var item = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NServerJoin2.NGroupListItem.ChildItem;

			control.GroupList.SelectGroup = item.Group;
			if (Config.DevelopAway == true) {
				NGameProcess.NTitle.NFunction.ServerJoin.RefreshChannelList();
				return;
			}
			control.JoinPopup.Name.SetText(item.Name.Label.text, false);
			control.JoinPopup.gameObject.SetActive(true);
		}
	}
}
