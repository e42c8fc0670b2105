/*
 * Main tab entry of the store frame, tied to one store table row and a tab key. For tabs whose
 * main catalog has the EquipGacha fake UI type, it mirrors the new-item marker of the field's shop
 * menu every frame.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;
using NGameObject.NObject;

namespace NGameObject.NControl.NStore.NFrame
{
    public class MainTabItem : UIListItem
    {
        public CUIButton BtnSelect;
        public CUIText TextBasicSelectName;
        public CUIText TextActiveSelectName;
        public GameObject NewIcon;

        public Logic.NTable.NFlyweight.NStore.Store.Flyweight StoreFlyweight = null;
        /// <summary>
        /// Defaults to 0 until whoever fills the tab assigns a key.
        /// </summary>
        public int TabKey = 0;

        public void SetTabName(string tabName)
        {
            this.TextBasicSelectName.SetText(tabName);
            this.TextActiveSelectName.SetText(tabName);
        }

        /// <summary>
        /// Returns early until the store row, its main catalog and that catalog's fake UI type are
        /// all present. Any type other than "EquipGacha" also returns.
        /// </summary>
        private void LateUpdate()
        {
            if (null == this.StoreFlyweight)
                return;

            if (this.StoreFlyweight.MainTabCatalogCode.Flyweight == null)
                return;

            if (this.StoreFlyweight.MainTabCatalogCode.Flyweight.FakeUIType.Value == null)
                return;

            if (this.StoreFlyweight.MainTabCatalogCode.Flyweight.FakeUIType.Value.Type.Equals("EquipGacha") == false)
                return;

            // The icon is written only when the two states differ, which avoids calling SetActive
            // on every frame.
            var field = NGameObject.NObject.Static.Instance.Field;
            //--> ShopMenu의 Tab과 상태를 동기화 시킴.
            if (field.MainInterface.Control.MenuContainer.ShopMenu.NewIcon.activeSelf != this.NewIcon.activeInHierarchy)
                this.NewIcon.SetActive(field.MainInterface.Control.MenuContainer.ShopMenu.NewIcon.activeSelf);
        }
    }
}
