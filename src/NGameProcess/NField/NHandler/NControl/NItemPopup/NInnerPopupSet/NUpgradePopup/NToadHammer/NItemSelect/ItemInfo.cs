/*
 * Shows item details for one row of the toad hammer selection list on release. The row's logic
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
using NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NUpgradePopup.NToadHammer.NItemSelect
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

            // The button is taken from the shared UI component static. When none is recorded there
            // is no row to inspect, so the handler returns without opening anything.
            CUIButton cUIButton = UIBase.NComponent.Static.Instance.Temp;
            if (null == cUIButton)
            {
                return;
            }

            // Searches upward from the button to the list row component that owns it. The item
            // shown comes from that row.
            UpgradeToadHammerListItem item = cUIButton.GetComponentInParent<UpgradeToadHammerListItem>();
            // The base entry uses the bag upgrade info button type and the compare entry uses
            // none. The item and its base flyweight both come from the same row, so the two always
            // describe one item.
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
