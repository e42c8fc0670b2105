/*
 * Confirm button of the purchase confirmation. It sends the mini dungeon enter request with the
 * EnterData held by the confirmation popup and leaves that popup shown.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NBuyConfirmPopup
{
	public class Confirm : IHandler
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

        public void OnUp()
        {
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			NGameObject.NControl.MiniDungeonPopup miniDungeonPopupController = field.MiniDungeonPopup.Control;

			Logic.NPerform.NGame.NMiniDungeon.QA_Enter.Send(miniDungeonPopupController.InfoPopup.BuyConfirmPopup.EnterData);
		}
    }
}
