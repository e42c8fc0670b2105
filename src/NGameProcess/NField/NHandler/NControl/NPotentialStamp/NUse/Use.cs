/*
 * Opens the confirm popup for using the stamp. On release it loads the popup and copies the target
 * item and stamp item number from the stamp window. The load callback wires the popup's buttons to
 * the stamp NConfirm handlers and sets a description chosen by the item's potential grade.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialStamp.NUse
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
			// Presses are ignored while a popup is loaded. Unlike the scroll flow, the use button
			// itself is not disabled.
			if (null != instance.PotentialStampConfirmPopup)
			{
				return;
			}
			instance.PotentialStampConfirmPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialStampConfirmPopup>.Load(LoadCompletePotentialStampConfirmPopup);
			// NConfirm.Use reads both values from the popup when it sends the request.
			instance.PotentialStampConfirmPopup.LogicItem = instance.PotentialStamp.LogicItem;
			instance.PotentialStampConfirmPopup.stampItemNo = instance.PotentialStamp.stampItemNo;
		}
		static private void LoadCompletePotentialStampConfirmPopup(NGameObject.NObject.NField.NControl.PotentialStampConfirmPopup objectControl)
		{
			NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;
			// Checks that the loaded popup is still the one stored in the field.
			Swift.Infra.Trace.Assert(objectControl == instance.PotentialStampConfirmPopup);

			// 1
			instance.PotentialStampConfirmPopup.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NPotentialStamp.NConfirm.Use();
			instance.PotentialStampConfirmPopup.Control.Btn_Cancel.Handler = new NGameProcess.NField.NHandler.NControl.NPotentialStamp.NConfirm.Close();
			// 초기화
			instance.PotentialStampConfirmPopup.Control.Enable(true);

			// 2
			ushort potentialGrade = instance.PotentialStampConfirmPopup.LogicItem.Equip.GetPotentialGrade();
			Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight potentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[potentialGrade];
			// The description key comes from the target item's grade row, not from the stamp.
			string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(potentialGradeFlyweight.StampConfirmPopupDesc);
			instance.PotentialStampConfirmPopup.Control.Desc.SetText(desc);

		}
	}
}
