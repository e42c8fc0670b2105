/*
 * Handles choosing a pet deck slot for a pet taken from the bag. On release it checks the slot key
 * and refuses a slot whose pet has an agent. It also refuses a pet whose flyweight already sits in
 * any deck slot. If all checks pass, it sends CQ_MoveFromBagToPetDeck and closes the selection
 * popup. Each refusal shows a system message and leaves the popup open.
 */
using Logic;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using Swift.Infra;
using NGameObject.NResource;

namespace NGameProcess.NField.NHandler.NControl.NPetSlotSelectPopup
{
  //======================================================================
  //
  // 슬롯 선택 버튼
  //
  //======================================================================
  public class SelectSlot : NBase.NObject.IHandler
  {
    //======================================================================
    // 생성자
    //======================================================================
    public SelectSlot()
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
      byte slot = (byte)UIBase.NComponent.Static.Instance.Temp.Key;

      // Keys of 3 or more are rejected with Pet_LackQuickSlot, which leaves slot indexes 0 to 2.
      if (slot < 0 || slot >= 3)
      {
        NFunction.NUI.SystemMessage.Notify("Pet_LackQuickSlot");
        return;
      }

      Logic.NFeature.NProperty.PetDeck.Slot checkSlot = null;
      // An empty slot is allowed: TryGetValue leaves checkSlot null, so the next check passes.
      Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slot, out checkSlot);

      // A slot holding a pet whose petAgent is set is refused with Pet_CallAfterRescission.
      if (checkSlot != null && checkSlot.petAgent != null)
      {
        NFunction.NUI.SystemMessage.Notify("Pet_CallAfterRescission");
        return;
      }

      Field field = NGameObject.NObject.Static.Instance.Field;
      Logic.NFeature.Item focusItem = field.PetSlotSelectPopup.FocusItem;

      // Every slot in the deck is scanned, including the chosen one. A pet with the same flyweight
      // as the focus item anywhere in the deck blocks the move with Pet_CantEquipDuplicateType.
      foreach (var pairSlot in Logic.Static.Entity.User.PetDeck.SlotTree.Values)
      {
        if (focusItem.Base.Flyweight == pairSlot.item.Base.Flyweight)
        {
          NFunction.NUI.SystemMessage.Notify("Pet_CantEquipDuplicateType");
          return;
        }
      }

      // The request is sent before the popup closes. FocusItem was already read into a local, so
      // clearing it afterwards does not change what was sent.
      Logic.NPerform.NGame.NItem.CQ_MoveFromBagToPetDeck.Send(slot, focusItem.Base.ItemNo);
      field.PetSlotSelectPopup.FocusItem = null;
      Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.Unload(field.PetSlotSelectPopup);
      field.PetSlotSelectPopup = null;
    }
  }
}
