/*
 * Confirm handler for the scroll popup. On release it sends the potential-scroll request with the
 * item numbers of the target item and the scroll, then unloads the popup and clears its field.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialScroll.NConfirm
{
	public class Use : NBase.NObject.IHandler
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
			NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;

			// Both numbers are read before the unload, since the popup object is dropped right
			// after.
			ulong logicItemNo = instance.PotentialScrollConfirmPopup.LogicItem.Base.ItemNo;
			ulong scrollItemNo = instance.PotentialScrollConfirmPopup.ScrollItem.Base.ItemNo;
			Logic.NPerform.NGame.NItem.QA_PotentialScroll.Send(logicItemNo, scrollItemNo);

			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialScrollConfirmPopup>.Unload(instance.PotentialScrollConfirmPopup);
			instance.PotentialScrollConfirmPopup = null;
		}
	}
}
