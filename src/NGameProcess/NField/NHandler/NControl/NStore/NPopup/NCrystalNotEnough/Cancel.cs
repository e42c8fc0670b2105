/*
 * Dismisses the not-enough-crystals popup that belongs to the store's select-buy popup. The popup
 * is first reset with Init and then deactivated, and both steps run on every release.
 */
using NBase.NObject;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NStore.NPopup.NCrystalNotEnough
{
    public class Cancel : NBase.NObject.IHandler
    {
        public Cancel()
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
        }
    }
}
