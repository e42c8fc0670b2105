/*
 * Shows item details for one row of the transmission selection list on release. The row's logic
 * item is wrapped in popup open data and opened in the general item popup.
 */
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NPopup;
using static NGameObject.NControl.NItemPopup.Types;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NItemPopup;
using UI;
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl.NItemPopupUpgradePopup.NTransmission;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NTransmission.NItemSelect
{
    public class ItemInfo : NBase.NObject.IHandler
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // The button is read from the shared UI component static. If it is null there is no
            // row to resolve, so nothing opens.
            CUIButton cUIButton = UIBase.NComponent.Static.Instance.Temp;
            if (null == cUIButton)
            {
                return;
            }

            // Finds the transmission list row that contains the button by searching its parents.
            // That row supplies the item.
            UpgradeTransmissionListItem item = cUIButton.GetComponentInParent<UpgradeTransmissionListItem>();
            // The base entry uses the bag upgrade info button type and the compare entry uses
            // none. Both the logic item and its base flyweight come from the same row.
            OpenPopupData openPopupData = new OpenPopupData
            {
                BaseOpenType = new OpenPopupData.OpenType(ContentsType.None, ButtonType.SuitBag_Bag_Info_Upgrade, null, true),
                CompareOpenType = new OpenPopupData.OpenType(ContentsType.None, ButtonType.None, null, true),
                ItemFeature = item.LogicItem,
                ItemFlyweight = item.LogicItem.Base.Flyweight,
            };

            NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
        }
    }
}
