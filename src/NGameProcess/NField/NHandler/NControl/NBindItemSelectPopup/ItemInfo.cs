/*
 * Shows item details for an entry in the bind item selection popup, using the item fixed at
 * construction. On release, a branch define flag chooses the path. When the flag is true, it opens
 * the newer item popup with a multi-button layout and no compare view. When it is false, it
 * unloads any existing item info popup, loads a fresh one and sets its focus item. That load
 * callback enables the popup, wires both button sets, shows the item as a bag item and disables
 * most of the equip-set action buttons.
 */
namespace NGameProcess.NField.NHandler.NControl.NBindItemSelectPopup
{
  using Logic = global::Logic;
  using NGameProcess.NField.NFunction.NResource.NUI;
  using NGameProcess.NField.NFunction.NUI;
  using NGameObject = global::NGameObject;
  using NResource = NGameProcess.NField.NFunction.NResource;
  using Swift.Infra;

  public class ItemInfo : NBase.NObject.IHandler
  {
    /// <summary>
    /// The item whose details this handler shows; only the constructor sets it.
    /// </summary>
    private Logic.NFeature.Item item = null;

    public ItemInfo(Logic.NFeature.Item item)
    {
      this.item = item;
    }

    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    public void OnUp()
    {
		// The branch define flag chooses between the newer item popup and the older ItemInfoPopup.
		if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08] == true)
		{
		  // 신규 개편된 팝업 2개 Open1
		  NGameObject.NControl.NItemPopup.NData.OpenPopupData data = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
		  // The base open type uses no contents type, a multi-button layout, a null argument and
		  // true. CompareOpenType is left null below.
		  data.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(
			NGameObject.NControl.NItemPopup.Types.ContentsType.None
		  , NGameObject.NControl.NItemPopup.Types.ButtonType.Multi
		  , null
		  , true);

		  data.CompareOpenType = null;
		  data.ItemFeature = this.item;
		  // Both the item feature and its table flyweight are passed, so the popup receives the
		  // instance and its table data.
		  data.ItemFlyweight = this.item.Base.Flyweight;

		  NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(data);   
		}
		else if(Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08] == false)
		{

			// 기존 대로 ItemInfoPopup을 사용 Open2
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// Any existing info popup is unloaded and cleared before a new one loads, so the field
			// references only one popup at a time.
			if (field.ItemInfoPopup != null)
			{
			  Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);                                 
			  field.ItemInfoPopup = null;
			}

			// FocusItem is set on the object that Load returns. The callback reads it to set
			// Suit.FocusStorageItem and to show the info.
			field.ItemInfoPopup = Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadCompleteItemInfoPopup);
			field.ItemInfoPopup.FocusItem = this.item;          
		}
    }

    /// <summary>
    /// Load callback for the older path. It checks that it received the popup stored on the field,
    /// enables it, and wires every button of the equip and cash-equip sets before showing the item.
    /// </summary>
    private void LoadCompleteItemInfoPopup(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      Trace.Assert(objectControl == field.ItemInfoPopup);

      field.ItemInfoPopup.Control.Enable(true);

      // The equip set and the cash-equip set get the same handler types, with a new instance for
      // each button.
      field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Valuation();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ValuationRetry();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Handler = new NGameProcess.NField.NHandler.NControl.NOption.OpenUpgrade();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.LeftCompare();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.RightCompare();
      // The set-item popups in both the single and compared views share the CloseSetPopup handler.
      field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Equip();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.UnEquip();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Drop();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Valuation();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationRetryButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.ValuationRetry();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.UpgradeButton.Handler = new NGameProcess.NField.NHandler.NControl.NOption.OpenUpgrade();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.LeftCompare();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.RightCompare();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
      field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

      // Suit.FocusStorageItem is overwritten with the shown item, replacing any earlier focus.
      field.Suit.FocusStorageItem = field.ItemInfoPopup.FocusItem;

      NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowBagItemInfo(field.ItemInfoPopup.FocusItem);

      // After ShowBagItemInfo, six equip-set buttons are disabled: equip, unequip, valuation,
      // valuation retry, upgrade and drop. The close and compare buttons keep their state, and the
      // cash-equip set's buttons are not disabled here.
      field.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Disable();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Disable();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Disable();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Disable();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Disable();
      field.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Disable();
    }
  }
}
