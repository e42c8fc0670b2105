/*
 * Closes the mini dungeon ticket-not-enough popup on button release by deactivating its game
 * object. It changes no other state and matches Cancel in the same folder.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NMiniDungeonPopup;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;
using UIBase.NComponent;
using NObject = NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NTicketNotEnoughPopup
{
	public class Confirm : IHandler
	{
		public 	Confirm()
		{
		}
		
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
			Field field = NObject.Static.Instance.Field;
			MiniDungeonPopup control = field.MiniDungeonPopup.Control;

			control.InfoPopup.TicketNotEnoughPopup.gameObject.SetActive( (false) );
		}
	}
}
