/*
 * Closes the pet equipment upgrade popup on release. It unloads the popup through the UI Loader
 * and clears Field.PetUpgradeEquipPopup. No upgrade request is sent, and the other input events do
 * nothing.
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
  // 취소 버튼
  //
  //======================================================================
  public class Cancel : NBase.NObject.IHandler
  {
    //======================================================================
    // 생성자
    //======================================================================
    public Cancel()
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
      // Unload receives the popup object first and the Field reference is cleared after, so the
      // loader still gets the object it must release.
      Loader<NGameObject.NObject.NField.NControl.PetUpgradeEquipPopup>.Unload(field.PetUpgradeEquipPopup);
      field.PetUpgradeEquipPopup = (NGameObject.NObject.NField.NControl.PetUpgradeEquipPopup)null;
    }
  }
}
