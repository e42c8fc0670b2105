/*
 * Closes the pet slot selection popup on release. It clears the popup's FocusItem, unloads the
 * popup through the UI Loader, then drops the Field reference. Press, long-press and hover do
 * nothing, and no request is sent.
 */
using Logic;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using Swift.Infra;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NPetSlotSelectPopup
{
  //======================================================================
  //
  // 닫기 버튼
  //
  //======================================================================
  public class Close : NBase.NObject.IHandler
  {
    //======================================================================
    // 생성자
    //======================================================================
    public Close()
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
      Field field = Static.Instance.Field;
      // FocusItem is cleared before unloading. SelectSlot closes the popup with the same three
      // steps in the same order after a successful move.
      field.PetSlotSelectPopup.FocusItem = null;
      Loader<NGameObject.NObject.NField.NControl.PetSlotSelectPopup>.Unload(field.PetSlotSelectPopup);
      // After this, Field no longer refers to the unloaded popup.
      field.PetSlotSelectPopup = null;
    }
  }
}
