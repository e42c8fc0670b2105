/*
 * Cancel button of the buff booster purchase confirmation. It clears the user's buffBoosterFlyList
 * and hides the confirmation popup.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NBuyConfirmPopup
{
	public class Cancel : IHandler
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
			MiniDungeonPopup miniDungeonPopupController = field.MiniDungeonPopup.Control;
			// The list is cleared on the user's mini dungeon property rather than on the popup, so
			// the cancel is seen beyond this popup.
			Logic.Static.Entity.User.Property.MiniDungeon.buffBoosterFlyList.Clear();
			miniDungeonPopupController.InfoPopup.BuyConfirmPopup.gameObject.SetActive(false);
		}
    }
}
