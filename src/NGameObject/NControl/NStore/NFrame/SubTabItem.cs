/*
 * Sub-tab entry of the store frame, tied to one catalog table row and a tab key.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NStore.NFrame
{
    public class SubTabItem : UIListItem
    {
        public CUIButton BtnSelect;
        public CUIText TextBasicSelectName;
        public CUIText TextActiveSelectName;

        public Logic.NTable.NFlyweight.NStore.Catalog.Flyweight CatalogFlyweight = null;
        public int TabKey = 0;

        /// <summary>
        /// Writes the same name to the normal and the selected label, so both tab states show it.
        /// </summary>
        public void SetTabName(string tabName)
        {
            this.TextBasicSelectName.SetText(tabName);
            this.TextActiveSelectName.SetText(tabName);
        }
    }
}
