/*
 * Loads the coupon popup on release and, once loading completes, enables it and attaches handlers
 * to its submit, input, cancel and confirm buttons.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption {
	public class Coupon : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			var field = NGameObject.NObject.Static.Instance.Field;
			// A non-null popup reference means one is already loaded or loading, so a second press
			// does not start another load.
			if(field.CouponPopup != null) return;
			field.CouponPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.CouponPopup>.Load(LoadComplateUI);
		}
		void LoadComplateUI(NGameObject.NObject.NField.NControl.CouponPopup objectControl) {
			var field = NGameObject.NObject.Static.Instance.Field;
			// The control handed to the callback must be the one stored in the field.
			Swift.Infra.Trace.Assert(objectControl == field.CouponPopup);
			field.CouponPopup.Control.Enable(true);
			field.CouponPopup.Control.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NCoupon.Submit();
			field.CouponPopup.Control.InputButton.Handler = new NGameProcess.NField.NHandler.NControl.NCoupon.Input();
			field.CouponPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NCoupon.Close();
			field.CouponPopup.Control.BtnConfirm.Handler = new global::NGameProcess.NField.NHandler.NControl.NCoupon.Confirm();
		}
	}
}
