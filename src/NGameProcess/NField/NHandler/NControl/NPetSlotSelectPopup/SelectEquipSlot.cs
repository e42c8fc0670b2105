/*
 * Handles choosing a pet deck slot to put a pet equipment item on. On release it reads the slot
 * key from the UI's temporary key, looks the slot up in the user's PetDeck, and checks that the
 * slot's pet has an equip code the focused item lists. If the pet has no equipment yet, it loads
 * the equip confirm popup; otherwise it loads the replace popup. In both cases it stores the item
 * and slot key on the new popup. Each load callback then unloads the slot selection popup, enables
 * the new popup and attaches its Confirm and Cancel handlers. There are two overloads of each
 * callback: one takes the typed control, the other takes a Unity object and context that it passes
 * to Field.LoadCompleteUI.
 */
using Logic;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using Swift.Infra;
using NGameObject.NResource;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NPetSlotSelectPopup
{
  //======================================================================
  //
  // 장착 슬롯 선택 버튼
  //
  //======================================================================
  public class SelectEquipSlot : NBase.NObject.IHandler
  {
    //======================================================================
    // 생성자
    //======================================================================
    public SelectEquipSlot()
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
      // The key the UI left in Temp for the pressed slot serves as the PetDeck slot index. It is
      // also stored as PetSlotIndex on whichever popup opens.
      byte key = (byte)UIBase.NComponent.Static.Instance.Temp.Key;
      Field field = NGameObject.NObject.Static.Instance.Field;

      Logic.NFeature.NProperty.PetDeck.Slot slot = null;
      bool target = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(key, out slot);
      // A key with no slot in SlotTree ends the handler with no message, and the selection popup
      // stays open.
      if (!target)
        return;

      Logic.NFeature.Item focusItem = field.PetSlotSelectPopup.FocusItem;
      // The equip code comes from the slot pet's flyweight through Pet.DummyCode. The focused item
      // fits only if its PetEquip EquipCodeTree contains that code.
      Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight equipCode = slot.item.Base.Flyweight.Pet.DummyCode.Pet.EquipCode;
      // A pet without an equip code and a code the item does not list both give the
      // PetEquip_WrongEquipCode message. In either case the selection popup stays open.
      if (equipCode == null || !focusItem.Base.Flyweight.PetEquip.EquipCodeTree.ContainsKey(equipCode))
      {
        NFunction.NUI.SystemMessage.Notify("PetEquip_WrongEquipCode");
        return;
      }
      else if (slot.item.Pet.EquipItemFlyweight == null)
      {
        // The pet has no equipment item yet, so the confirm popup is used. EquipItem and
        // PetSlotIndex are set on the object Load returns.
        field.PetEquipConfirmPopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetEquipConfirmPopup>.Load(new Loader<NGameObject.NObject.NField.NControl.PetEquipConfirmPopup>.LoadSuccess(this.LoadCompleteConfirmPopup));
        field.PetEquipConfirmPopup.EquipItem = focusItem;
        field.PetEquipConfirmPopup.PetSlotIndex = key;
      }
      else
      {
        // The pet already carries an equipment item, so the replace popup opens instead and
        // receives the same two values.
        field.PetEquipReplacePopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetEquipReplacePopup>.Load(new Loader<NGameObject.NObject.NField.NControl.PetEquipReplacePopup>.LoadSuccess(this.LoadCompleteReplacePopup));
        field.PetEquipReplacePopup.EquipItem = focusItem;
        field.PetEquipReplacePopup.PetSlotIndex = key;
      }
    }

    /// <summary>
    /// This is the typed load callback for the confirm popup. The assert checks that the loaded
    /// control is the one OnUp stored on Field. The slot selection popup is then unloaded and
    /// cleared, and only after that is the confirm popup enabled and given its
    /// NPetEquipConfirmPopup Confirm and Cancel handlers.
    /// </summary>
    public void LoadCompleteConfirmPopup(NGameObject.NObject.NField.NControl.PetEquipConfirmPopup objectControl)
    {
      Field field = NGameObject.NObject.Static.Instance.Field;
      Swift.Infra.Trace.Assert((object)objectControl == (object)field.PetEquipConfirmPopup);
      Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.Unload(field.PetSlotSelectPopup);
      field.PetSlotSelectPopup.FocusItem = null;
      field.PetSlotSelectPopup = null;
      field.PetEquipConfirmPopup.Control.Enable(true);
      field.PetEquipConfirmPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetEquipConfirmPopup.Confirm();
      field.PetEquipConfirmPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetEquipConfirmPopup.Cancel();
    }

    /// <summary>
    /// This is the untyped overload. It clears and unloads the selection popup, then passes the
    /// object and context to Field.LoadCompleteUI before the following lines dereference
    /// field.PetEquipConfirmPopup.Control.
    /// </summary>
    public void LoadCompleteConfirmPopup(UnityEngine.Object obj, IContext context)
    {
      Field field = NGameObject.NObject.Static.Instance.Field;
      field.PetSlotSelectPopup.FocusItem = null;
      Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.Unload(field.PetSlotSelectPopup);
      field.PetSlotSelectPopup = null;
      field.LoadCompleteUI(obj, context);
      field.PetEquipConfirmPopup.Control.Enable(true);
      field.PetEquipConfirmPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetEquipConfirmPopup.Confirm();
      field.PetEquipConfirmPopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetEquipConfirmPopup.Cancel();
    }

    /// <summary>
    /// Follows the same steps as the typed confirm callback, for the replace popup and its
    /// NPetEquipReplacePopup handlers.
    /// </summary>
    public void LoadCompleteReplacePopup(NGameObject.NObject.NField.NControl.PetEquipReplacePopup objectControl)
    {
      Field field = NGameObject.NObject.Static.Instance.Field;
      Swift.Infra.Trace.Assert((object)objectControl == (object)field.PetEquipReplacePopup);
      Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.Unload(field.PetSlotSelectPopup);
      field.PetSlotSelectPopup.FocusItem = null;
      field.PetSlotSelectPopup = null;
      field.PetEquipReplacePopup.Control.Enable(true);
      field.PetEquipReplacePopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetEquipReplacePopup.Confirm();
      field.PetEquipReplacePopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetEquipReplacePopup.Cancel();
    }

    /// <summary>
    /// Follows the same steps as the untyped confirm overload, for the replace popup.
    /// </summary>
    public void LoadCompleteReplacePopup(UnityEngine.Object obj, IContext context)
    {
      Field field = NGameObject.NObject.Static.Instance.Field;
      field.PetSlotSelectPopup.FocusItem = null;
      Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.Unload(field.PetSlotSelectPopup);
      field.PetSlotSelectPopup = null;
      field.LoadCompleteUI(obj, context);
      field.PetEquipReplacePopup.Control.Enable(true);
      field.PetEquipReplacePopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetEquipReplacePopup.Confirm();
      field.PetEquipReplacePopup.Control.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NPetEquipReplacePopup.Cancel();
    }
  }
}
