/*
 * Opens the coupon popup from the settings screen, loading it only when none is open. After
 * loading, the field's common load step runs first. Then the popup is enabled and given its close,
 * submit, input and confirm handlers, and finally its fonts are set.
 */
namespace NGameProcess.NField.NHandler.NControl.NSetup
{
    using NGameObject.NObject;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using System;
    using UnityEngine;

    public class Coupon : global::NBase.NObject.IHandler
    {
        public Coupon()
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
            Field field = Static.Instance.Field;
            // A popup already stored on the field ends the press, so repeated presses load only
            // one.
            if (null != field.CouponPopup)
            {
                return;
            }

            // The method group binds to whichever LoadComplateUI overload matches Load's callback
            // type.
            field.CouponPopup = Loader<CouponPopup>.Load(LoadComplateUI);
        }

        private void LoadComplateUI(CouponPopup objectControl)
        {
            Field field = Static.Instance.Field;
            // Relies on field.CouponPopup having been assigned from Load before this runs.
            Swift.Infra.Trace.Assert(objectControl == field.CouponPopup);

            // UI 로딩 완료 시점에서 초기화되어야하는 항목들
            field.CouponPopup.Control.Enable(true);

            field.CouponPopup.Control.CancelButton.Handler = new NCoupon.Close();
            field.CouponPopup.Control.SubmitButton.Handler = new NCoupon.Submit();
            field.CouponPopup.Control.InputButton.Handler = new NCoupon.Input();
            field.CouponPopup.Control.BtnConfirm.Handler = new NCoupon.Confirm();
        }

        /// <summary>
        /// Runs the field's shared LoadCompleteUI first, so the popup is set up by it before the
        /// handlers are attached and the fonts applied.
        /// </summary>
        private void LoadComplateUI(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            Field field = Static.Instance.Field;

            // 기본
            field.LoadCompleteUI(obj, context);

            // 외부 주입
            LoadComplateUI(field.CouponPopup);

            // 폰트
            Common.SetFont(field.CouponPopup.Control);
        }
    }
}
