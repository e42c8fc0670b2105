/*
 * Opens a dev command menu's dropdown. Each item keeps its parent menu, gets a DevCommandItem
 * handler and returns itself as the key, which DevCommandItem reads back on release.
 */
using UnityEngine;

using NGameObject.NObject;
using NGameProcess.NStatic;


namespace NGameProcess.NField.NHandler.NControl.NOption
{
    public class DevCommandScroll : NBase.NObject.IHandler
	{

		#region IHandler implements

		public void OnDown()
		{

		}

		public void OnLongDown()
		{

		}

		public void OnHover()
		{
			
		}

		public void OnUp()
		{
			var menu = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NOption.DevCommandMenu;

			// A menu with no commands keeps its button visible and shows no list.
			if (0 == menu.CommandList.Count)
				return;

			menu.button.gameObject.SetActive(false);
			menu.scroll.gameObject.SetActive(true);

			foreach (var command in menu.CommandList)
			{
				var item = menu.scroll.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObject.NControl.NOption.DevCommandItem;
				item.ParentMenu = menu;
				item.command.SetText(command, false);
				item.button.Handler = new DevCommandItem();
				
				item.button.SetReturnKey(item);
			}
		}
		#endregion

	}
}
