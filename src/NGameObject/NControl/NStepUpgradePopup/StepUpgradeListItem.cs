/*
 * Fills one reusable list cell with an equipment item's data and points the cell's select and
 * detail buttons at that item.
 */
using Logic.NFeature;
using NGameProcess.NField.NHandler.NControl.NStepUpgradePopup;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;
using Table_Item = ClientLogic.Table.NFlyweight.NItem.Item;
using Table_Language = ClientLogic.Table.NFlyweight.NLanguage.Language;

namespace NGameObject.NControl.NStepUpgradePopup
{
    /// <summary>
    /// One equipment row of the step upgrade selection: icon, name, level, equipped mark, and the
    /// select and detail buttons bound to the item.
    /// </summary>
    public class StepUpgradeListItem : UIListItem
    {
        public NDirectUpgradePopup.DirectUpgradeIcon icon;
        public CUIButton Select;
        public CUIButton ItemDetail;
        public CUIText TextLevel;
        public CUIText TextName;
        public GameObject IsEquiped;

        public void SetItem(Item useItem)
        {
            // The logic flyweight's pair is cast to the client table entry, which carries the
            // language key for the item name.
            var datatableItem = useItem.Base.Flyweight.pair as Table_Item.BinaryFlyweight;
            this.TextName.SetText(Table_Language.Static.Instance.GetMessage(datatableItem.Language));
            this.TextLevel.SetText(useItem.Base.Flyweight.Equip.Level.ToString());
            this.icon.SetIcon(ref useItem);
            // The item counts as equipped when its item number is a key of the worn suit's slot
            // tree.
            this.IsEquiped.SetActive(Logic.Static.Entity.User.Property.Suit.SlotTree.ContainsKey(useItem.Base.ItemNo));

            // Fresh handlers replace those of whatever item the cell showed before.
            this.Select.Handler = new SelectItem(useItem);
            this.ItemDetail.Handler = new SelectItemInfo(useItem);
        }
    }
}
