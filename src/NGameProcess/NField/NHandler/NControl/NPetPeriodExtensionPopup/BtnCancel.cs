/*
 * Handles the cancel button of the pet period extension use-check popup. Only the release event
 * does anything: it asks NFunction.ItemPetPeriodExtension to close the use-check popup and sends
 * nothing to the server. Press, long-press and hover are left empty.
 */
using Logic;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using Swift.Infra;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NPetPeriodExtensionPopup
{
  //======================================================================
  //
  // 취소 버튼
  //
  //======================================================================
  public class BtnCancel : NBase.NObject.IHandler
  {
    //======================================================================
    // 생성자
    //======================================================================
    public BtnCancel()
    {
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
      // Cancel's whole effect is this close call. No item numbers are read and no request is
      // built, unlike the confirm button in the same popup.
      NFunction.ItemPetPeriodExtension.CloseUseCheckPopup();
      Field field = Static.Instance.Field;
      if (field.PetPeriodExtensionUseCheckPopup == null)
        return;
    }
  }
}
