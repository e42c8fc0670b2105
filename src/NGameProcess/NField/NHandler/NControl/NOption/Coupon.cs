/*
 * Opens the coupon popup. OnUp starts a load with LoadComplateUI as its completion callback and
 * stores the loader's result in the field. The callback enables the control and attaches close,
 * submit, input and confirm handlers to its buttons.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class Coupon : NBase.NObject.IHandler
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
			var ui = NGameObject.NObject.Static.Instance.Field;
			// While a popup is stored in the field, another tap does nothing, so taps do not start
			// a second load.
			if(ui.CouponPopup != null)			
			{
				return;
			}
			
			ui.CouponPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.CouponPopup>.Load(LoadComplateUI);
		}
		
		private void LoadComplateUI(NGameObject.NObject.NField.NControl.CouponPopup objectControl)
		{
			// Asserts that the loaded control is the popup the field holds, and then wires the
			// handlers through the field's reference.
			Swift.Infra.Trace.Assert(objectControl == NGameObject.NObject.Static.Instance.Field.CouponPopup);
			var ui = NGameObject.NObject.Static.Instance.Field;

			ui.CouponPopup.Control.Enable(true);
			ui.CouponPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NCoupon.Close();
			ui.CouponPopup.Control.SubmitButton.Handler = new NGameProcess.NField.NHandler.NControl.NCoupon.Submit();
			ui.CouponPopup.Control.InputButton.Handler = new NGameProcess.NField.NHandler.NControl.NCoupon.Input();
            ui.CouponPopup.Control.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NCoupon.Confirm();
		}
		#endregion
	}
}
