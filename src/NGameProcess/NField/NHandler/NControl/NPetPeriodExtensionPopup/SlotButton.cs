/*
 * Handles a slot in the pet period extension popup that picks the item to use. The constructor
 * keeps the slot's item and the focused item. On release it opens the use-check popup for that
 * pair and then closes the extension popup, so one popup replaces the other. If Field no longer
 * holds the extension popup, it only closes.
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
  // 슬롯 버튼
  //
  //======================================================================
  public class SlotButton : NBase.NObject.IHandler
  {
    /// <summary>
    /// Item shown in this slot; passed first to OpenUseCheckPopup.
    /// </summary>
    private Logic.NFeature.Item item;
    /// <summary>
    /// Focused item kept alongside the slot's item; passed second to OpenUseCheckPopup.
    /// </summary>
    private Logic.NFeature.Item focusItem;
    //======================================================================
    // 생성자
    //======================================================================
    public SlotButton(Logic.NFeature.Item item, Logic.NFeature.Item focusItem)
    {
      this.item = item;
      this.focusItem = focusItem;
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
      // With no extension popup on Field, the close call still runs so the handler always ends
      // with the extension popup closed.
      if (field.PetPeriodExtensionPopup == null)
      {
        NFunction.ItemPetPeriodExtension.ClosePopup();
        return;
      }

      // Opening comes before closing, so the item pair is handed over while the extension popup
      // still exists.
      NFunction.ItemPetPeriodExtension.OpenUseCheckPopup(item, focusItem);
      NFunction.ItemPetPeriodExtension.ClosePopup();
    }
  }
}
