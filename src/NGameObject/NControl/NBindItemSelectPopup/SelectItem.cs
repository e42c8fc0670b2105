/*
 * Fills one row of a selection list with an item's details and wires its two buttons. SetItem
 * keeps the given unbind item and reads name, icon and grade from that item's table entry. The
 * used item only decides whether the count line is shown. The row is marked equipped when the item
 * number appears in the user's suit slots, and both button handlers get the same stored item.
 */
using UnityEngine;
using UIBase.NObject.NList;
using UIBase.NComponent;
using Logic.NFeature;

namespace NGameObject.NControl.NBindItemSelectPopup
{
  public class SelectItem : UIListItem
  {
    public CUISprite ItemIcon;
    public CUISprite ItemGrade;
    public CUIText ItemName;
    public CUIText DisposableCount;
    public CUIButton ItemInfo;
    public CUIText ItemInfoLabel;
    public GameObject EquipdItem;
    public CUIText equipdItemLabel;
    public CUIButton slotButton;
    public Item unbindItem;

    /// <summary>
    /// 슬롯에 정보 할당
    /// </summary> 
    public void SetItem(Item useItem, Item unbindItem)
    {
      this.unbindItem = unbindItem;
      // The cast result is the unbind item's table entry, so name, icon and grade below come from
      // it, not from useItem.
      var flyweight = unbindItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
      var itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language);
      ItemName.SetText(itemName);
      //일회용본드의 경우 각인 개수 표시 ( 라임 객체 제외 )
      if (!useItem.Base.Flyweight.RebirthFlame.Null)
      {
        var disposableCount = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("BindItem_DisposableCount");
        // The localized message works as a format string, so a {0} placeholder in it becomes the
        // count; a count of 3 puts "3" there.
        var set = string.Format(disposableCount, unbindItem.Base.KarmaScissorsCount);
        DisposableCount.SetText(set);
      }
      ItemIcon.SetSpriteCustomSize(flyweight.IconName, 2);
      // The grade sprite is hidden when the entry has no equip part or that part has no grade.
      if (flyweight.Equip.Null || flyweight.Equip.Grade == null)
      {
        ItemGrade.Disable();
      }
      else
      {
        ItemGrade.Enable();
        var gradeFlyweight = flyweight.Equip.Grade;
        ItemGrade.SetSprite(gradeFlyweight.IconName.Value);
      }

      var itemNo = unbindItem.Base.ItemNo;
      // Equipped means the suit's slot tree has a key equal to this item number.
      var IsEquip = Logic.Static.Entity.User.Property.Suit.SlotTree.ContainsKey(itemNo);
      if (IsEquip == true)
      {
        EquipdItem.SetActive(true);
        equipdItemLabel.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("BindItem_EquipdItem"));
      }
      else
      {
        EquipdItem.SetActive(false);
      }
      ItemInfoLabel.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("BindItem_ViewDetailItemInfo"));
      ItemInfo.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemSelectPopup.ItemInfo(this.unbindItem);
      slotButton.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemSelectPopup.SelectItem(unbindItem);
    }
  }
}
