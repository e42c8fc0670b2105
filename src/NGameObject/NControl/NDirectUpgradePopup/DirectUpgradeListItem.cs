/*
 * Fills one row of the direct-upgrade picker from a logic Item. The row shows the name from the
 * language table, the equip level and the icon, plus a marker when the item is in the user's
 * equipped slots. The row's two buttons get their handlers only in SetItem, each bound to the item
 * passed in.
 */
using Logic;
using Logic.NFeature;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NDirectUpgrade;
using NGameProcess.NField.NHandler.NControl.NDirectUpgradePopup;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using UnityEngine;
using Table_Item = ClientLogic.Table.NFlyweight.NItem.Item;
using Table_Language = ClientLogic.Table.NFlyweight.NLanguage.Language;

namespace NGameObject.NControl.NDirectUpgradePopup
{
    public class DirectUpgradeListItem : UIListItem
    {
        public DirectUpgradeIcon icon;

        public CUIButton Select;
        public CUIButton ItemDetail;

        public CUIText TextLevel;
        public CUIText TextName;

        public GameObject IsEquiped;

        public void SetItem (Item useItem)
        {
            // The item's flyweight pair is cast to the client table flyweight so its language key
            // can be read.
            var datatableItem = useItem.Base.Flyweight.pair as Table_Item.BinaryFlyweight;
            var msg = Table_Language.Static.Instance.GetMessage(datatableItem.Language);

            this.TextName.SetText(msg);
            this.TextLevel.SetText(useItem.Base.Flyweight.Equip.Level.ToString());

            this.icon.SetIcon(ref useItem);

            var itemNo = useItem.Base.ItemNo;
            // SlotTree is the same equipped-slot map that DirectUpgradeSelectItem walks, so an
            // item listed from the slots shows the marker and one from the bag does not.
            var isContain = Logic.Static.Entity.User.Property.Suit.SlotTree.ContainsKey(itemNo);
            if (isContain)
            {
                this.IsEquiped.gameObject.SetActive(true);
            }
            else
            {
                this.IsEquiped.gameObject.SetActive(false);
            }


            this.Select.Handler = new SelectItem(useItem);
            this.ItemDetail.Handler = new SelectItemInfo(useItem);
        }
    }
}
