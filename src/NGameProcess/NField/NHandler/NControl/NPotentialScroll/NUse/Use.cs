/*
 * Opens the confirm popup for using the scroll. On release it locks the use button, loads the
 * popup and copies over the target item and the scroll. The load callback wires the popup's
 * buttons to NConfirm.Use and NConfirm.Close and sets a description based on the scroll's grade.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialScroll.NUse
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

			// While a popup is loaded, further presses do nothing. Both NConfirm handlers null
			// this field when they close the popup.
			if (null != instance.PotentialScrollConfirmPopup)
			{
				return;
			}

			// 스크롤 변경 버튼 중지
			NGameObject.NObject.NField.NControl.PotentialScroll potentialScroll = instance.PotentialScroll;
			NGameObject.NControl.PotentialScroll control = potentialScroll.Control;
			control.UseButton.Disable();
			// NConfirm.Close reverses these two steps when the popup is cancelled.
			control.UseCloseButton.Enable();

			instance.PotentialScrollConfirmPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialScrollConfirmPopup>.Load(LoadCompletePotentialScrollConfirmPopup);
			// The callback and NConfirm.Use read these two items from the popup object.
			instance.PotentialScrollConfirmPopup.LogicItem = instance.PotentialScroll.LogicItem;
			instance.PotentialScrollConfirmPopup.ScrollItem = instance.PotentialScroll.ScrollItem;
		}
		static private void LoadCompletePotentialScrollConfirmPopup(NGameObject.NObject.NField.NControl.PotentialScrollConfirmPopup objectControl)
		{
			NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;
			// Checks that the loaded popup is still the one stored in the field.
			Swift.Infra.Trace.Assert(objectControl == instance.PotentialScrollConfirmPopup);

			// 1
			instance.PotentialScrollConfirmPopup.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NPotentialScroll.NConfirm.Use();
			instance.PotentialScrollConfirmPopup.Control.Btn_Cancel.Handler = new NGameProcess.NField.NHandler.NControl.NPotentialScroll.NConfirm.Close();
			// 초기화
			instance.PotentialScrollConfirmPopup.Control.Enable(true);

			// 2
			Logic.NFeature.Item scrollItem = instance.PotentialScrollConfirmPopup.ScrollItem;

			// The message key comes from the scroll item's own PotentialScroll grade entry, not
			// from the target item.
			string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(scrollItem.Base.Flyweight.PotentialScroll.Grade.ScrollConfirmPopupDesc);
			instance.PotentialScrollConfirmPopup.Control.Desc.SetText(desc);

		}
	}
}
