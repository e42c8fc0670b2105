/*
 * Opens an information popup for one item from the pet period extension popup. On release it picks
 * one of two paths by the branch define _ITEMPOPUP_REFACTORING_2017_08. When the define is set, it
 * fills an OpenPopupData and hands it to NItemPopup.ItemPopup.Open. Otherwise it loads
 * Field.ItemInfoPopup through the UI Loader and finishes setup in LoadCompleteItemInfoPopup, which
 * wires handlers for the equipment, cash-equipment and pet sets, shows the item, then disables the
 * pet set's action buttons. Field.ItemInfoPopup is the state that OnUp and the callback share on
 * the second path.
 */
using Logic;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using Swift.Infra;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NPetPeriodExtensionPopup
{
  //======================================================================
  //
  // 누르기 핸들러
  //
  //======================================================================
  public class ItemInfoButton : NBase.NObject.IHandler
  {
    /// <summary>
    /// Item to show; set by the constructor and used by both the new and legacy paths.
    /// </summary>
    private Logic.NFeature.Item item;
    //======================================================================
    // 생성자
    //======================================================================
    public ItemInfoButton(Logic.NFeature.Item item)
    {
      this.item = item;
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

      // The branch define chooses the popup system. Only the legacy path goes through
      // Field.ItemInfoPopup and the load callback below.
      if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
      {
        var openPopupData = new OpenPopupData();
        openPopupData.BaseOpenType = new OpenPopupData.OpenType(ContentsType.None, ButtonType.Multi, null, true);
        openPopupData.CompareOpenType = null;
        openPopupData.ItemFeature = item;
        openPopupData.ItemFlyweight = this.item.Base.Flyweight;
        NFunction.NItemPopup.ItemPopup.Open(openPopupData);
      }
      else
      {
        Field field = Static.Instance.Field;
        // An item info popup already on Field is unloaded and its reference cleared first, so the
        // old object is released before the field is overwritten by the new load.
        if (field.ItemInfoPopup != null)
        {
          NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
          field.ItemInfoPopup = (NGameObject.NObject.NField.NControl.ItemInfoPopup)null;
        }

        // Load returns the popup object, and the rest of setup happens in
        // LoadCompleteItemInfoPopup. FocusItem is set on that returned object because the callback
        // reads it back through Field.ItemInfoPopup.
        field.ItemInfoPopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(new Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.LoadSuccess(this.LoadCompleteItemInfoPopup));
        field.ItemInfoPopup.FocusItem = item;
      }
    }

    //======================================================================
    // 성공 이벤트
    //======================================================================
    private void LoadCompleteItemInfoPopup(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
    {
      // This is the load callback for the legacy path. It works on Field.ItemInfoPopup, which OnUp
      // assigned, and the assert checks that the loaded control is that same object.
      Field field = Static.Instance.Field;
      Swift.Infra.Trace.Assert((object)objectControl == (object)field.ItemInfoPopup);
      // The control is enabled first. Every later line dereferences field.ItemInfoPopup.Control,
      // so it must be set by the time this callback runs.
      field.ItemInfoPopup.Control.Enable(true);
      // The equipment and cash-equipment sets get the same handler types, each with its own new
      // instances. The pet set uses NItemInfoPet handlers, and its unequip button is bound to
      // Release.
      field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();
      field.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Close();
      field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Equip();
      field.ItemInfoPopup.Control.PetPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Drop();
      field.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Release();
      field.ItemInfoPopup.Control.PetPopupSet.ComparedItemLeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Left();
      field.ItemInfoPopup.Control.PetPopupSet.ComparedItemRightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoPet.Right();
      // The suit's storage focus is set to the shown item before ShowBagItemInfo, so both refer to
      // the same item.
      field.Suit.FocusStorageItem = field.ItemInfoPopup.FocusItem;
      NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowBagItemInfo(field.ItemInfoPopup.FocusItem);
      // Handlers were attached above, but these eight pet buttons are disabled after the content
      // is shown. Opened from here, the pet popup has no equip, unequip, upgrade, valuation,
      // store, withdraw or drop action.
      field.ItemInfoPopup.Control.PetPopupSet.EquipButton.Disable();
      field.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Disable();
      field.ItemInfoPopup.Control.PetPopupSet.UpgradeButton.Disable();
      field.ItemInfoPopup.Control.PetPopupSet.ValuationButton.Disable();
      field.ItemInfoPopup.Control.PetPopupSet.ValuationRetryButton.Disable();
      field.ItemInfoPopup.Control.PetPopupSet.StoreButton.Disable();
      field.ItemInfoPopup.Control.PetPopupSet.WithdrawButton.Disable();
      field.ItemInfoPopup.Control.PetPopupSet.DropButton.Disable();
    }
  }
}
