/*
 * Equips or unequips through the suit quick-equip popup. A click with no UIListItem on the Temp
 * object, or on a slot marked as clear, sends a move from suit to bag for the focused item; a
 * click on another slot runs seal, job, gender, level, vehicle and expiry checks and then sends a
 * move from bag to suit at the suit's focus slot offset. Each failed check shows a system message
 * and keeps the popup open; each send unloads the popup and clears the field's reference.
 */
using System;
using Logic.NPerform.NGame.NItem;
using UIBase.NObject.NList;

namespace NGameProcess.NField.NHandler.NControl.NSuitQuickEquipPopup
{
  public class SelectItem : NBase.NObject.IHandler
  {
    #region IHandler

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
      UIListItem selectItem = UIBase.NComponent.Static.Instance.Temp.
        GetComponent<UIListItem>();

      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      NGameObject.NObject.NField.NControl.SuitQuickEquipPopup popup
        = field.SuitQuickEquipPopup;

      // Runs before any branch: when the focused item is a vehicle and the battler is not enabled,
      // both unequip and equip are refused.
      if (null != field.SuitQuickEquipPopup.FocusItem
        && !field.SuitQuickEquipPopup.FocusItem.Base.Flyweight.Vehicle.Null
        && !Logic.Static.Entity.User.Property.Battler.IsEnable)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");

        return;
      }

      //벗기
      if (null == selectItem)
      {
        // A click outside the list with nothing focused does nothing, and the popup stays open.
        if (null == field.SuitQuickEquipPopup.FocusItem)
        {
          return;
        }

        CQ_MoveFromSuitToBag.Send(field.SuitQuickEquipPopup.FocusItem.Base.ItemNo);

        NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.
          SuitQuickEquipPopup>.
          Unload
          (field.
            SuitQuickEquipPopup);
        field.SuitQuickEquipPopup = null;
        return;
      }

      NGameObject.NObject.NField.NControl.SuitQuickEquipPopup.Slot slot = null;
      // The list item's Index is the key into DicSlot; an index with no slot ends the handler
      // without a message.
      bool ret = popup.DicSlot.TryGetValue(selectItem.Index, out slot);

      if (false == ret)
      {
        return;
      }

      if (true == slot.IsClearSlot)
      {
        if (null == field.SuitQuickEquipPopup.FocusItem)
        {
          return;
        }

        CQ_MoveFromSuitToBag.Send(field.SuitQuickEquipPopup.FocusItem.Base.ItemNo);
        NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.
          SuitQuickEquipPopup>.
          Unload
          (field.
            SuitQuickEquipPopup);
        field.SuitQuickEquipPopup = null;

        return;
      }

      Logic.NFeature.Item equipItem = slot.logicItem;

      if (true == equipItem.Equip.IsSealed)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Suit_ImpossibleEquipItem");

        return;
      }

      if (false
        == equipItem.Base.Flyweight.Equip.JobSet.IsInclude(
              Logic.Static.Entity.User.Property.Player.Job, equipItem.Base.Flyweight))
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Item_InValidClassCondition");

        return;
      }

      if (
        (null != equipItem.Base.Flyweight.Equip.GenderRef) &&
        false
        == equipItem.Base.Flyweight.Equip.GenderRef.Equals
              (Logic.Static.Entity.User.Property.Player.Gender))
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Item_InValidGenderCondition");

        return;
      }

      int requireLevel = equipItem.Base.Flyweight.Equip.Level;
      int playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
      Logic.NFeature.NProperty.NBattler.Option option
        = Logic.Static.Entity.User.Property.Battler.Option;
      int decreaseEquipLevel
        = option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.DecreaseEquipLevel);

      // DecreaseEquipLevel lowers the requirement. Example: requirement 50, player level 45 and
      // option 5 give 50 > 50, which is false, so the item is equipped; with option 4 it is
      // refused.
      if (requireLevel > playerLevel + decreaseEquipLevel)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Item_InValidLevelCondition");

        return;
      }

      // This vehicle check covers the chosen item; the check at the top covers the focused item.
      if (false == slot.logicItem.Base.Flyweight.Vehicle.Null
        && false == Logic.Static.Entity.User.Property.Battler.IsEnable)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");

        return;
      }

      // An item without a Period never counts as expired.
      if (null != slot.logicItem.Period
        && true == slot.logicItem.Period.IsExpire)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ShortcutsRegistPopup_SelectExpiredItem");

        return;
      }

      //입기
      CQ_MoveFromBagToSuit.Send(slot.logicItem.Base.ItemNo, field.Suit.FocusSlotOffset);

      // The popup is unloaded right after the send, without waiting for the reply.
      NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.
        SuitQuickEquipPopup>.
        Unload
        (field.
          SuitQuickEquipPopup);
      field.SuitQuickEquipPopup = null;

    }

    #endregion IHandler
  }
}
