/*
 * Dismisses the not-enough-crystals popup the same way as its cancel button, by resetting and then
 * deactivating it. It then opens the crystal charge screen, so the popup is already hidden when
 * the charge screen opens.
 */
using NBase.NObject;
using NGameProcess.NStatic.NFunction;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NCrystalNotEnough
{
    public class Confirm : NBase.NObject.IHandler
    {
        public Confirm()
        { }
        public void OnDown()
        { }

        public void OnLongDown()
        { }

        public void OnHover()
        { }

        public void OnUp()
        {
            NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;

            NGameObject.NControl.Store storeControl = fieldObject.Store.Control;
            NGameObject.NControl.NStore.NPopup.CrystalNotEnough control = storeControl.PopupItemSelectBuy.PopupCrystalNotEnough;
            control.Init();
            control.gameObject.SetActive(false);
            CristalCharge.Open();
        }
    }
}
