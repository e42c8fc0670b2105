/*
 * Opens the detail popup for an item of the direct-upgrade list; a branch flag picks between the
 * newer ItemPopup path and the older ItemInfoPopup loader, whose callback sets the popup to its
 * Upgrade type, wires its close button and hides the bag and suit sets.
 */
using ClientLogic.Table.NFlyweight.NItem;
using UIBase.NComponent;
using NBase.NObject;

using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NTable.NFlyweight.NItem;
using NGameObject.NObject.NField.NControl;
using System;
using NGameObject.NObject;
using Logic.NFeature;
using Item = Logic.NFeature.Item;
using NGameProcess.NField.NFunction.NUI;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup;
using Logic.NBranch;

namespace NGameProcess.NField.NHandler.NControl.NDirectUpgradePopup
{
    public class SelectItemInfo : IHandler
    {
        /// <summary>
        /// Item set at construction; both the new popup data and the loader callback read it.
        /// </summary>
        private Item selectItem;

        public SelectItemInfo(Item selectItem)
        {
            this.selectItem = selectItem;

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
            if (true == Logic.NBranch.Static.Instance.Define[Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {
                OpenPopupData openData = new OpenPopupData();

                // A multi-button popup with no contents type and no compare item, filled from the
                // stored item and its flyweight.
                openData.BaseOpenType = new OpenPopupData.OpenType(Types.ContentsType.None,
                                                                   Types.ButtonType.Multi,
                                                                   null,
                                                                   true);
                
                

                openData.CompareOpenType = null;

                openData.ItemFeature = selectItem;
                openData.ItemFlyweight = selectItem.Base.Flyweight;

                NFunction.NItemPopup.ItemPopup.Open(openData);
            }
            else
            {
                Field field = NGameObject.NObject.Static.Instance.Field;

                // Loads only when no item info popup exists, so a press while one is open does
                // nothing; the callback reads field.ItemInfoPopup, which this assignment fills.
                if (field.ItemInfoPopup == null)
                    field.ItemInfoPopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
            }
        }
        private void LoadComplete(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            field.ItemInfoPopup.Control.Enable(true);
            field.ItemInfoPopup.FocusItem = selectItem;

            field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NItemInfoEquipment.Close();
            field.ItemInfoPopup.Control.SetType(NGameObject.NControl.ItemInfoPopup.EType.Upgrade);

            // Bag and suit sets are hidden before ShowSuitItem fills the popup for the focused
            // item.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.BagSet.gameObject.SetActive(false);
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SuitSet.gameObject.SetActive(false);

            NFunction.NUI.ItemInfoPopup.ShowSuitItem(field.ItemInfoPopup.FocusItem);
        }
    }
}
