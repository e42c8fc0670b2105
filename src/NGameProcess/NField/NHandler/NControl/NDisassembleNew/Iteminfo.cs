/*
 * Opens item information for a row of the newer disassemble list. The pressed button is taken from
 * Static.Instance.Temp, and its parent ListItem supplies the item. A branch define flag decides
 * the path. With the flag set, an OpenPopupData is filled and handed to
 * NFunction.NItemPopup.ItemPopup. Otherwise the older ItemInfoPopup is loaded, and its callback
 * attaches a handler to each button of every sub-popup set, shows the bag item and then disables
 * the equipment set's action buttons.
 */
using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl.NDisassembleNew
{
	public class Iteminfo : NBase.NObject.IHandler
	{
		public Iteminfo() { }

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }
		public void OnUp()
		{
			NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;
			// Temp holds the button the handler acts for; when it is null, nothing opens.
			CUIButton button = Static.Instance.Temp;
			if (null == button) return;

			// GetComponentInParent also checks the button's own object before its parents, and the
			// ListItem it finds carries the LogicItem that both paths show.
			NGameObject.NControl.NDisassembleNew.ListItem listItem = button.GetComponentInParent<NGameObject.NControl.NDisassembleNew.ListItem>();

			// The define table is indexed by the branch flag; true selects the newer item popup
			// and false the older loaded popup.
			if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
			{
				NGameObject.NControl.NItemPopup.NData.OpenPopupData openPopupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
				// The base open type pairs ContentsType.None with ButtonType.Multi, and no compare
				// open type is supplied.
				openPopupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.None, NGameObject.NControl.NItemPopup.Types.ButtonType.Multi);
				openPopupData.CompareOpenType = null;
				openPopupData.ItemFeature = listItem.LogicItem;
				// The popup gets both the item instance and its base flyweight.
				openPopupData.ItemFlyweight = listItem.LogicItem.Base.Flyweight;
				NFunction.NItemPopup.ItemPopup.Open(openPopupData);
			}
			else
			{
				// On the older path, a popup still referenced on the field blocks a second load.
				if (null != objectField.ItemInfoPopup) return;
				objectField.ItemInfoPopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadCompleteItemInfoPopup);
				// FocusItem is set on the returned object so the load-complete callback can pass
				// it to ShowBagItemInfo.
				objectField.ItemInfoPopup.FocusItem = listItem.LogicItem;
			}
		}

		/// <summary>
		/// An instance method, unlike the static callbacks of the older Use handler, so the
		/// delegate passed to Load holds this handler instance.
		/// </summary>
		void LoadCompleteItemInfoPopup(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
		{
			NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

			// As in the other load callbacks, the loaded control must be the one stored on the
			// field, because every line below reaches it through objectField.
			Swift.Infra.Trace.Assert(objectControl == objectField.ItemInfoPopup);

			// The control is enabled first; then handlers are attached set by set for equipment,
			// cash equipment, consumable, etc, pet, pet equip and the drop popup, and each button
			// gets a new handler instance.
			objectField.ItemInfoPopup.Control.Enable(true);

			//----------------------------------------------

			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.Close();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Handler = new NHandler.NControl.NItemInfoEquipment.Equip();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Handler = new NHandler.NControl.NItemInfoEquipment.UnEquip();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Handler = new NHandler.NControl.NItemInfoEquipment.Drop();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Handler = new NHandler.NControl.NItemInfoEquipment.Valuation();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Handler = new NHandler.NControl.NItemInfoEquipment.ValuationRetry();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Handler = new NHandler.NControl.NOption.OpenUpgrade();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NHandler.NControl.NItemInfoEquipment.LeftCompare();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NHandler.NControl.NItemInfoEquipment.RightCompare();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

			//----------------------------------------------

			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.Close();
			// The cash equipment set gets the same handler types as the equipment set, button for
			// button, including both SetItemPopup close buttons.
			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.EquipButton.Handler = new NHandler.NControl.NItemInfoEquipment.Equip();
			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.UnEquipButton.Handler = new NHandler.NControl.NItemInfoEquipment.UnEquip();
			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.DropButton.Handler = new NHandler.NControl.NItemInfoEquipment.Drop();
			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationButton.Handler = new NHandler.NControl.NItemInfoEquipment.Valuation();
			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.ValuationRetryButton.Handler = new NHandler.NControl.NItemInfoEquipment.ValuationRetry();
			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.UpgradeButton.Handler = new NHandler.NControl.NOption.OpenUpgrade();
			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.LeftButton.Handler = new NHandler.NControl.NItemInfoEquipment.LeftCompare();
			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.RightButton.Handler = new NHandler.NControl.NItemInfoEquipment.RightCompare();
			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.CloseSetPopup();
			objectField.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoEquipment.CloseSetPopup();

			//----------------------------------------------

			objectField.ItemInfoPopup.Control.ConsumableInfoPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoConsume.Close();
			// Here the Sell button gets the consumable Drop handler.
			objectField.ItemInfoPopup.Control.ConsumableInfoPopup.UseButton.Handler = new NHandler.NControl.NItemInfoConsume.Use();
			objectField.ItemInfoPopup.Control.ConsumableInfoPopup.SellButton.Handler = new NHandler.NControl.NItemInfoConsume.Drop();
			objectField.ItemInfoPopup.Control.ConsumableInfoPopup.RegistButton.Handler = new NHandler.NControl.NItemInfoConsume.Regist();
			objectField.ItemInfoPopup.Control.ConsumableInfoPopup.RateInfoButton.Handler = new NHandler.NControl.NItemInfoConsume.RateInfo();

			//----------------------------------------------

			objectField.ItemInfoPopup.Control.EtcInfoPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoEtc.Close();
			// Both the etc popup's Drop button and its BagUseSet drop button use the same Drop
			// handler type.
			objectField.ItemInfoPopup.Control.EtcInfoPopup.DropButton.Handler = new NHandler.NControl.NItemInfoEtc.Drop();
			objectField.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_UseButton.Handler = new NHandler.NControl.NItemInfoEtc.Use();
			objectField.ItemInfoPopup.Control.EtcInfoPopup.BagUseSet_DropButton.Handler = new NHandler.NControl.NItemInfoEtc.Drop();
			
			// The pet set's UnEquip button is bound to the Release handler, and the compare arrows
			// to Left and Right.
			objectField.ItemInfoPopup.Control.PetPopupSet.CloseButton.Handler = new NHandler.NControl.NItemInfoPet.Close();
			objectField.ItemInfoPopup.Control.PetPopupSet.EquipButton.Handler = new NHandler.NControl.NItemInfoPet.Equip();
			objectField.ItemInfoPopup.Control.PetPopupSet.DropButton.Handler = new NHandler.NControl.NItemInfoPet.Drop();
			objectField.ItemInfoPopup.Control.PetPopupSet.UnEquipButton.Handler = new NHandler.NControl.NItemInfoPet.Release();
			objectField.ItemInfoPopup.Control.PetPopupSet.ComparedItemLeftButton.Handler = new NHandler.NControl.NItemInfoPet.Left();
			objectField.ItemInfoPopup.Control.PetPopupSet.ComparedItemRightButton.Handler = new NHandler.NControl.NItemInfoPet.Right();

			//----------------------------------------------
			// PetEquip Popup

			objectField.ItemInfoPopup.Control.PetEquipPopup.CloseButton.Handler = new NHandler.NControl.NItemInfoPetEquip.Close();
			// The pet equip popup has only these four buttons bound, and it has no compare or set
			// handlers.
			objectField.ItemInfoPopup.Control.PetEquipPopup.EquipButton.Handler = new NHandler.NControl.NItemInfoPetEquip.Equip();
			objectField.ItemInfoPopup.Control.PetEquipPopup.UnEquipButton.Handler = new NHandler.NControl.NItemInfoPetEquip.UnEquip();
			objectField.ItemInfoPopup.Control.PetEquipPopup.DropButton.Handler = new NHandler.NControl.NItemInfoPetEquip.Drop();

			//----------------------------------------------

			objectField.ItemInfoPopup.Control.DropPopup.ConfirmButton.Handler = new NHandler.NControl.NItemInfoDrop.Confirm();
			objectField.ItemInfoPopup.Control.DropPopup.CancelButton.Handler = new NHandler.NControl.NItemInfoDrop.Cancel();

			//----------------------------------------------

			NFunction.NUI.ItemInfoPopup.ShowBagItemInfo(objectField.ItemInfoPopup.FocusItem);

			// These lines run after ShowBagItemInfo, so they override whatever state it gave these
			// buttons: the equipment set's Equip, UnEquip, Valuation, ValuationRetry, Upgrade and
			// Drop buttons end disabled, while the cash equipment set and the other sets keep what
			// ShowBagItemInfo set.
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.EquipButton.Disable();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.UnEquipButton.Disable();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationButton.Disable();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.ValuationRetryButton.Disable();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.UpgradeButton.Disable();
			objectField.ItemInfoPopup.Control.EquipInfoPopupSet.DropButton.Disable();
		}
	}
}
