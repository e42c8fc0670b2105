/*
 * Handles the confirm button of the pet period extension use-check popup. The constructor keeps
 * two items, and on release their ItemNo values are sent in a QA_UsePetPeriodExtension request
 * before the popup is closed. If Field no longer holds the use-check popup, no request goes out
 * but the close call still runs. Press, long-press and hover do nothing.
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
  // 확인 버튼
  //
  //======================================================================
  public class BtnConfirm : NBase.NObject.IHandler
  {
    /// <summary>
    /// Item whose ItemNo is the first argument of the request; set once by the constructor.
    /// </summary>
    private Logic.NFeature.Item focusItem;
    /// <summary>
    /// Item whose ItemNo is the second argument of the request.
    /// </summary>
    private Logic.NFeature.Item extensionPetItem;
    //======================================================================
    // 생성자
    //======================================================================
    public BtnConfirm(Logic.NFeature.Item focusItem, Logic.NFeature.Item extensionPetItem)
    {
      this.focusItem = focusItem;
      this.extensionPetItem = extensionPetItem;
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
      // With no use-check popup on Field the request is skipped. CloseUseCheckPopup still runs, so
      // both paths end with the same close call.
      if (field.PetPeriodExtensionUseCheckPopup == null)
      {
        NFunction.ItemPetPeriodExtension.CloseUseCheckPopup();
        return;
      }

      // Argument order is focus item first and extension item second, matching the constructor's
      // parameter order.
      Logic.NPerform.NGame.NItem.QA_UsePetPeriodExtension.Send(this.focusItem.Base.ItemNo, this.extensionPetItem.Base.ItemNo);
      NFunction.ItemPetPeriodExtension.CloseUseCheckPopup();
    }
  }
}
