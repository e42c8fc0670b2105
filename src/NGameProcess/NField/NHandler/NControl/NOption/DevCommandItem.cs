/*
 * Handles a choice in one dev command menu's dropdown. The chosen label becomes the menu's text,
 * the list is cleared and hidden, and a help request is sent for the command path so far.
 */
using UnityEngine;

using NGameObject.NObject;
using NGameProcess.NStatic;


namespace NGameProcess.NField.NHandler.NControl.NOption
{
    public class DevCommandItem : NBase.NObject.IHandler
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
			var item = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NOption.DevCommandItem;
			NGameObject.NControl.NOption.DevCommandMenu menu = item.ParentMenu;

			menu.button.gameObject.SetActive(true);
			menu.text.SetText(item.command.Label.text, false);

			// The scroll position is reset only when the list still has items, and this happens
			// before they are removed.
			if (0 < menu.scroll.ListItem.Count)
				menu.scroll.ResetPosition();
			
			menu.scroll.RemoveAll();
			menu.scroll.gameObject.SetActive(false);
			
			string strCommand = string.Empty;

			// Joins the menu labels in order up to and including this menu, separated by spaces;
			// an empty label stops the join earlier. Menus reading 'Item' and 'Add', with the
			// second chosen, give 'Help DevCommand Item Add'.
			foreach (var devCommandItem in NGameObject.NObject.Static.Instance.Field.Option.Control.DevCommandMenu)
			{
				string text = devCommandItem.text.Label.text;

				if (string.IsNullOrEmpty(text))
					break;

				strCommand += text;

				if (devCommandItem == menu)
					break;

				strCommand += " ";
			}

            Logic.NPerform.NGame.NDevelop.CQ_Command.Send("Help DevCommand " + strCommand);
		}
		#endregion

	}
}
