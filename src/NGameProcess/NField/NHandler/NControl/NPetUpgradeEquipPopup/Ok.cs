/*
 * Handles the upgrade button of the pet equipment upgrade popup. On release it reads the deck slot
 * stored on Field.PetUpgradeEquipPopup and runs its checks in order. The result is either one
 * system message or a CQ_UpgradePetEquipItem request carrying the slot's offset. The popup is not
 * closed on any path.
 */
using Logic;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using Swift.Infra;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NPetUpgradeEquipPopup
{
  //======================================================================
  //
  // 확인 버튼
  //
  //======================================================================
  public class Ok : NBase.NObject.IHandler
  {
    //======================================================================
    // 생성자
    //======================================================================
    public Ok()
    {
      // Nothing.
    }

    //======================================================================
    // 누르기 처리
    //======================================================================
    public void OnDown()
    {
    }

    //======================================================================
    // 롱다운 처리
    //======================================================================
    public void OnLongDown()
    {
    }

    //======================================================================
    // 호버 처리
    //======================================================================
    public void OnHover()
    {
    }

    //======================================================================
    // 놓기 처리
    //======================================================================
    public void OnUp()
    {
      Logic.NFeature.NProperty.PetDeck.Slot slot = Static.Instance.Field.PetUpgradeEquipPopup.slot;
      // Both the equipment flyweight and its current level are needed; if either is missing there
      // is nothing to upgrade.
      if (slot.item.Pet.EquipItemFlyweight == null || slot.item.Pet.EquipItemLevel == null)
      {
        NFunction.NUI.SystemMessage.Notify("Pet_NotExistUpgradeItem");
      }
      else if (slot.item.Pet.EquipItemLevel.Next == null)
      {
        // A level with no Next entry is the top level, so the upgrade is refused as already at
        // maximum.
        NFunction.NUI.SystemMessage.Notify("Pet_UpgradeMaxLevel");
      }
      else if (Logic.Static.Entity.User.Bag.Money < slot.item.Pet.EquipItemLevel.Next.UpgradeCost.Money.Value)
      {
        // The money check uses the cost of Next, the level being upgraded to. With 500 in the bag
        // and a next-level cost of 800, the upgrade is refused with Bag_LackMoney; with exactly
        // 800 it goes ahead.
        NFunction.NUI.SystemMessage.Notify("Bag_LackMoney");
      }
      else
      {
        // The request carries only the slot offset, not an item number.
        Logic.NPerform.NGame.NItem.CQ_UpgradePetEquipItem.Send(slot.offset);
      }
    }
  }
}
