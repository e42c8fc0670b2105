/*
 * Handles the close button of the pet period extension popup itself, not the use-check popup. On
 * release it calls NFunction.ItemPetPeriodExtension.ClosePopup and sends nothing to the server.
 * The other input events are ignored.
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
      // Closing goes through the shared function, the same call SlotButton makes after it opens
      // the use-check popup.
      NFunction.ItemPetPeriodExtension.ClosePopup();
      Field field = Static.Instance.Field;
      if (field.PetPeriodExtensionPopup == null)
        return;
    }
  }
}
