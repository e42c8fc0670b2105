/*
 * Confirm handler for the stamp popup. On release it sends the potential-stamp request with the
 * target item's number and the stamp's item number, then unloads the popup and clears its field.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialStamp.NConfirm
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
			ulong logicItemNo = instance.PotentialStampConfirmPopup.LogicItem.Base.ItemNo;
			// The popup holds the stamp as a plain item number rather than an item object, so that
			// number is passed on unchanged.
			ulong scrollItemNo = instance.PotentialStampConfirmPopup.stampItemNo;
			Logic.NPerform.NGame.NItem.QA_PotentialStamp.Send(logicItemNo, scrollItemNo);
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialStampConfirmPopup>.Unload(instance.PotentialStampConfirmPopup);
			instance.PotentialStampConfirmPopup = null;
		}
	}
}
