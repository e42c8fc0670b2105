/*
 * Confirms the use of a random box. It checks that the bag has room for the box's item plus its
 * bonus items, then shows a fail popup or sends the use request. On both paths it removes the
 * check popup and any open result popup.
 */
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NPerform.NGame.NItem;

namespace NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.Check
{
	public class ConfirmButton : NBase.NObject.IHandler
	{
		public ConfirmButton()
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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			int size = Logic.Static.Entity.User.Bag.Size;
			int numerableItemCount = Logic.Static.Entity.User.Bag.NumerableItemCount;
			Logic.NFeature.Item item = Logic.Static.Entity.User.Bag.GetItem(field.RandomBoxCheckPopup.itemNo);
			int count = item.Base.Flyweight.RandomBox.Code.BonusItem.Count;
			// Free slots are the bag size minus the numerable item count, and the box needs 1 plus
			// its bonus count. Example: size 40 with 38 counted gives 2 free; a box with 2 bonus
			// items needs 3, so the fail popup opens.
			int num = size - numerableItemCount;
			if (num < 1 + count)
			{
				string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance
					.GetMessage("UI_RandomBoxFailPopup_LackInventory_Desc");
				RandomBox.OpenFailPopup(message);
				// On failure both the check popup and the result popup close; the royal style
				// result popup is closed only on the success path.
				Loader<NGameObject.NObject.NField.NControl.RandomBoxCheckPopup>.Unload(
						field.RandomBoxCheckPopup);
				field.RandomBoxCheckPopup = null;
				if (field.RandomBoxResultPopup != null)
				{
					Loader<NGameObject.NObject.NField.NControl.RandomBoxResultPopup>.Unload(
							field.RandomBoxResultPopup);
					field.RandomBoxResultPopup = null;
				}
				return;
			}
			// The request reads itemNo from the check popup, so it must be sent before that popup
			// is unloaded and its reference is set to null.
			QA_UseRandomBox.Send(field.RandomBoxCheckPopup.itemNo);
			Loader<NGameObject.NObject.NField.NControl.RandomBoxCheckPopup>.Unload(
					field.RandomBoxCheckPopup);
			field.RandomBoxCheckPopup = null;
			if (field.RandomBoxResultPopup != null)
			{
				// The shine sound is stopped and its reference cleared before the result popup is
				// unloaded.
				if (field.RandomBoxResultPopup.Control.ShineSound != null)
				{
					field.RandomBoxResultPopup.Control.ShineSound.Stop();
					field.RandomBoxResultPopup.Control.ShineSound = null;
				}
				Loader<NGameObject.NObject.NField.NControl.RandomBoxResultPopup>.Unload(
						field.RandomBoxResultPopup);
				field.RandomBoxResultPopup = null;
			}
			if (field.RoyalStyleResultPopup != null)
			{
				Loader<NGameObject.NObject.NField.NControl.RoyalStyleResultPopup>.Unload(
						field.RoyalStyleResultPopup);
				field.RoyalStyleResultPopup = null;
			}
		}
	}
}
