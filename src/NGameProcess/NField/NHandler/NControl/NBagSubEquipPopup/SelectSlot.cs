/*
 * Handles a release on a slot in the bag sub-equip popup. It looks for the suit slot that matches
 * the popup's focused item and stores that slot as the field's focused suit item. It then asks the
 * server to move the item from the bag into the slot index given at construction. Vehicle items
 * are refused with a system message while the user's battler is not enabled.
 */
namespace NGameProcess.NField.NHandler.NControl.NBagSubEquipPopup
{
  using System;
  using System.Collections.Generic;
  using Infra = Swift.Infra;
  using NTable = Logic.NTable;

  public class SelectSlot : NBase.NObject.IHandler
  {
    /// <summary>
    /// Slot offset this handler targets. It is compared with each suit slot's Offset and sent with
    /// the move request.
    /// </summary>
    private byte slotIndex;

    public SelectSlot(byte slotIndex)
    {
      this.slotIndex = slotIndex;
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
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      Logic.NFeature.Item focusItem = field.BagSubEquipPopup.FocusItem;
      if (focusItem == null)
      {
        return;
      }

      foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slot in Logic.Static.Entity.User.Property.Suit.SlotTree)
      {
        Logic.NFeature.Item suitItem = slot.Value.Item;

        NTable.NFlyweight.NItem.Item.BinaryFlyweight focusItemBinaryFlyweight = suitItem.Base.Flyweight;
        NTable.NFlyweight.NItem.Parts.Flyweight suitItemFlyweight = focusItemBinaryFlyweight.Equip.Parts;

        string groupCode = focusItem.Base.Flyweight.Equip.Parts.Code.Value;
        string dataCode = suitItemFlyweight.Code.Value;
        // A slot matches only when its item has the focused item's parts code and its Offset
        // equals slotIndex. Other slots of the same part are skipped, and the loop stops at the
        // first full match.
        if (groupCode.Equals(dataCode))
        {
          if (this.slotIndex != slot.Value.Offset)
          {
            continue;
          }

          field.Suit.FocusSuitItem = slot.Value;
          break;
        }
      }

      if (!focusItem.Base.Flyweight.Vehicle.Null && !Logic.Static.Entity.User.Property.Battler.IsEnable)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
        return;
      }

      Logic.NPerform.NGame.NItem.CQ_MoveFromBagToSuit.Send(focusItem.Base.ItemNo, this.slotIndex);
    }
  }
}
