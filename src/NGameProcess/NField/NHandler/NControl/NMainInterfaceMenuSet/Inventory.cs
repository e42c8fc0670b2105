/*
 * Opens the inventory screen by chaining two asynchronous UI loads. OnUp loads the Suit control
 * once and asks the Tapjoy listener for the inventory placement. When the Suit is ready,
 * LoadCompleteSuit loads the Bag. LoadCompleteBag then parents the Bag under the Suit and wires
 * every suit, pet, potion, jewel and bag button. It builds the auto-potion rate points from the
 * AutoPotion table, fills the name, level and starforce text, attaches the user model, and starts
 * the job thumbnail texture load. The callbacks share state only through Field.Suit and Field.Bag,
 * so Suit must be set before Bag and both before the last callback.
 */
using Common;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NTapjoy;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NTransactionSetBag;
using NGameProcess.NField.NHandler.NControl.NTransactionSetPet;
using NGameProcess.NField.NHandler.NControl.NTransactionSetSuit;
using Swift.Infra;
using System.Collections.Generic;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
	public class Inventory : NBase.NObject.IHandler
	{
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
			// A non-null Suit means the inventory is already loading or open, so a repeat release
			// neither loads again nor repeats the placement request.
			if (NGameObject.NObject.Static.Instance.Field.Suit != null)
			{
				return;
			}
			// Storing the loader result right away lets the duplicate check above hold while the
			// load is pending.
			NGameObject.NObject.Static.Instance.Field.Suit = Loader<NGameObject.NObject.NField.NControl.Suit>.Load(LoadCompleteSuit);

            // The placement request is made on every release that starts a load, without waiting
            // for the load to finish.
            global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(TapjoyListener.UIPlacementType.Inventory);
        }
        /// <summary>
        /// First stage of the chain. The assert expects Field.Suit to already be this object, and
        /// the Bag load starts only after it, so Bag never completes before Suit exists.
        /// </summary>
        public static void LoadCompleteSuit(NGameObject.NObject.NField.NControl.Suit objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.Suit);
			field.Bag = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadCompleteBag);
		}

		/// <summary>
		/// Second stage. It relies on both Field.Suit and Field.Bag being assigned, and does all of
		/// the wiring and first-time display of the inventory.
		/// </summary>
		public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl)
		{
			// Constant true, compared against ContainsKey in the asserts below.
			bool flag = true;
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.Bag);
			UnityEngine.GameObject value = objectControl.Resource.Value;
			// Reparenting puts the Bag under the Suit control's transform in the scene hierarchy.
			value.transform.parent = field.Suit.Control.transform;
			field.Suit.Control.Enable(true);
			field.Suit.Control.suit.EquipGroupSet.Link(new NTransactionSetSuit.SelectSuitItem());
			field.Suit.Control.suit.Tab.Link(new NTransactionSetSuit.SelectSuitTab());
			field.Suit.Control.suit.SwapButton.Handler = new NTransactionSetSuit.StatSwap();
			field.Suit.Control.suit.PetGroup.SlotTab.Link(new NTransactionSetPet.SelectSlotTab());
			field.Suit.Control.suit.PetGroup.UpgradePetButton.Handler = new NTransactionSetPet.UpgradePet();
			field.Suit.Control.suit.PetGroup.UpgradeEquipButton.Handler = new NTransactionSetPet.UpgradePetEquip();
			field.Suit.Control.suit.PetGroup.ExtendTimeButton.Handler = new NTransactionSetPet.ExtendPeriod();
			NFunction.Pet.PetControlInit();
			// Cleared each time the inventory is built.
			field.Suit.MovePositionToLiberationKey = false;
            NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus hPPotionStatus = field.Suit.Control.suit.PetGroup.HPPotionStatus;
            // Both asserts check that the HP and MP point lists each have exactly one entry per
            // AutoPotion table row. The loop below indexes PointList by row position, so a shorter
            // list would run out of range.
            Swift.Infra.Trace.Assert(hPPotionStatus.PointList.Count == Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.ListCount);
            NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus mPPotionStatus = field.Suit.Control.suit.PetGroup.MPPotionStatus;
            Swift.Infra.Trace.Assert(mPPotionStatus.PointList.Count == Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.ListCount);
            hPPotionStatus.ItemButton.Handler = new NTransactionSetPet.HpPotion();
			hPPotionStatus.ItemRegistButton.Handler = new NTransactionSetPet.HpPotionEmpty();
			mPPotionStatus.ItemButton.Handler = new NTransactionSetPet.MpPotion();
			mPPotionStatus.ItemRegistButton.Handler = new NTransactionSetPet.MpPotionEmpty();
			// Jewel handlers are wired before the potion loop; the helper returns early when this
			// layout has no jewel group.
			LoadComplateJewel();
            Dictionary<Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight, NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point> PointTree = field.Suit.Control.suit.PetGroup.HPPotionStatus.PointTree;
            Dictionary<Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight, NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point> PointTree2 = field.Suit.Control.suit.PetGroup.MPPotionStatus.PointTree;
			int num = 0;
			// Walks the AutoPotion table in container order and pairs row n with point n of both
			// the HP and MP lists. Each point gets a selection handler bound to that row, a rate
			// label, and an entry in its PointTree. For example, a table with rates 30, 50 and 70
			// labels points 0 to 2 "30%", "50%" and "70%".
			foreach (Swift.Infra.NFlyweight.AFlyweight item in Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container)
			{
				Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight = item as Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight;
                NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point point = hPPotionStatus.PointList[num];
				point.Button.Handler = new NTransactionSetPet.SelectHpPotionUseRate(flyweight);
				point.Text.SetText(flyweight.Rate.Value + "%");
				// Dictionary.Add throws on a key that is already present, so each flyweight may
				// appear in the table once and the PointTree must not already hold it when this
				// runs.
				PointTree.Add(flyweight, point);
                NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point point2 = mPPotionStatus.PointList[num];
				point2.Button.Handler = new NTransactionSetPet.SelectMpPotionUseRate(flyweight);
				point2.Text.SetText(flyweight.Rate.Value + "%");
				PointTree2.Add(flyweight, point2);
				num++;
			}
			// The player's current HP and MP auto-potion rows must be keys built by the loop.
			// Otherwise the asserts fire and the indexer throws KeyNotFoundException before
			// LocateMark can move the mark.
			Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight hpPotionFlyweight = Logic.Static.Entity.User.Property.Player.HpAutoPotionFlyweight;
			Trace.Assert(flag == hPPotionStatus.PointTree.ContainsKey(hpPotionFlyweight));
			hPPotionStatus.LocateMark(hPPotionStatus.PointTree[hpPotionFlyweight]);
			Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight mpPotionFlyweight = Logic.Static.Entity.User.Property.Player.MpAutoPotionFlyweight;
			Trace.Assert(flag == mPPotionStatus.PointTree.ContainsKey(mpPotionFlyweight));
			mPPotionStatus.LocateMark(mPPotionStatus.PointTree[mpPotionFlyweight]);
			field.Bag.Control.bag.CloseButton.Handler = new NTransactionSetBag.Close();
			field.Bag.Control.bag.ExpandButton.Handler = new NTransactionSetBag.Expand();
			field.Bag.Control.bag.Tab.Link(new NTransactionSetBag.SelectBagTab());
			field.Bag.Control.bag.GoldLeafInfoButton.Handler = new NTransactionSetBag.ShowGoldLeafInfo();
			field.Bag.Control.bag.MureungInfoButton.Handler = new NTransactionSetBag.ShowMureungInfo();
			field.Bag.Control.bag.MethoInfoButton.Handler = new NTransactionSetBag.ShowMethoInfo();
			field.Bag.Control.bag.BuyMethoButton.Handler = new NTransactionSetBag.BuyMetho();
			field.Bag.Control.bag.CashInfoButton.Handler = new NTransactionSetBag.ShowCashInfo();
			field.Bag.Control.bag.SuitButton.Handler = new NTransactionSetBag.ShowSuit();
			field.Bag.Control.bag.DisassembleButton.Handler = new NTransactionSetBag.ShowDisassemble();
			field.Bag.Control.bag.ItemSellShopButton.Handler = new NTransactionSetBag.ShowItemSellShop();
			// The sell-shop button is forced on, and the disassemble and suit buttons show their
			// Active object instead of Basic.
			field.Bag.Control.bag.ItemSellShopButton.SetState(true);
			field.Bag.Control.bag.DisassembleButton.Basic.SetActive(false);
			field.Bag.Control.bag.DisassembleButton.Active.SetActive(true);
			field.Bag.Control.Enable(true);
			// The suit opens on its DEFAULT_TAB with only the equipment group and info object
			// visible; the cash, pet and jewel groups are hidden.
			NGameObject.NControl.NTransactionSet.Suit.ETab defaultTab = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.DEFAULT_TAB;
			field.Suit.Control.suit.Tab.Change((int)defaultTab);
			field.Suit.Control.suit.ClearAllEquipGroupSprite();
			field.Suit.Control.suit.EquipGroup.SetActive(true);
			field.Suit.Control.suit.CashEquipGroup.SetActive(false);
			field.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
			// The cast makes the comparison use Unity's overloaded equality, which also treats a
			// destroyed object as null. The jewel group is optional in this layout.
			if ((UnityEngine.Object)field.Suit.Control.suit.JewelGroup != (UnityEngine.Object)null)
			{
				field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
			}
			field.Suit.Control.suit.InfoObject.SetActive(true);
			// Expand is enabled only while the user's bag flyweight has a Next entry.
			field.Bag.Control.bag.ExpandButton.SetState(null != Logic.Static.Entity.User.Bag.Flyweight.Next);
			field.Bag.Control.bag.SuitButton.Basic.SetActive(false);
			field.Bag.Control.bag.SuitButton.Active.SetActive(true);
			string text = Logic.Static.Entity.User.Property.Player.CharName;
			// When there is no character name, the label falls back to the job name followed by
			// the user handle in parentheses. For example, job "Archer" with handle 12 shows
			// "Archer (12)".
			if (string.IsNullOrEmpty(text))
			{
				ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight flyweight2 = (ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight)Logic.Static.Entity.User.Property.Player.Job.pair;
				text = flyweight2.JobName.Value + " (" + Logic.Static.Entity.User.Handle + ")";
			}
			field.Suit.Control.suit.Name.SetText(text);
			field.Suit.Control.suit.Level.SetText(Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value.ToString());
			field.Suit.Control.suit.Starforce.SetText(Logic.Static.Entity.User.Property.Battler.Result.StarforceCount.ToString());
			NFunction.Suit.UpdateSlotAll();
			NFunction.Suit.UpdateSlotPlusIcon();
			// The bag opens in its Suit mode after the slots are refreshed.
			NFunction.NTransactionSet.Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Suit);
			NGameObject.NControl.NTransactionSet.Suit control = field.Suit.Control.suit;
			// The attached user model is kept on Field.Suit.Creature.
			field.Suit.Creature = NFunction.Common.AttachUserOnUI(field.PC.LogicAgent, false, control.AttachPoint, control.AttachBackground.gameObject);
			ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight flyweight3 = (ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight)Logic.Static.Entity.User.Property.Player.Job.pair;
			// Texture.Resource is assigned from this call and later read by LoadCompleteTexture,
			// so the callback depends on this assignment being made before it runs.
			field.Suit.Control.suit.Texture.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(flyweight3.InventoryThumbnailTextureRef.Flyweight.AssetFlyweight, null, LoadCompleteTexture, null, 200u);
			// When isJewelGroupOn is set, the layout just built is switched to the Jewel tab. The
			// selected tab code is recorded as the enum name, the other groups are hidden,
			// swapping is disabled, and the jewel group is shown.
			if (field.Suit.isJewelGroupOn)
			{
				NGameObject.NControl.NTransactionSet.Suit.ETab tab = NGameObject.NControl.NTransactionSet.Suit.ETab.Jewel;
				NGameObject.NObject.Static.Instance.Field.Suit.SelectedSuitTabCode = tab.ToString();
				NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.Tab.Change((int)tab);
				NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.EquipGroup.SetActive(false);
				NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.CashEquipGroup.SetActive(false);
				NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
				NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.InfoObject.SetActive(false);
				NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
				NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.SwapButton.Disable();
				NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup.gameObject.SetActive(true);
				NGameObject.NControl.NTransactionSet.Jewel jewelGroup = NGameObject.NObject.Static.Instance.Field.Suit.Control.suit.JewelGroup;
				// The jewel view is reset to page 0 with FocusSlot set to -1 before the deck page
				// is rebuilt.
				jewelGroup.FocusPage = 0;
				jewelGroup.FocusSlot = -1;
				NFunction.Jewel.ResetJewelDeckPage();
			}
		}

		/// <summary>
		/// Puts the loaded thumbnail on the suit texture. It reads the texture through
		/// Resource.Value, not the callback argument.
		/// </summary>
		private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NTransactionSet.Suit control = field.Suit.Control.suit;
			control.Texture.SetTexture(control.Texture.Resource.Value);
		}

		/// <summary>
		/// Wires the jewel group's transfer, combine and page buttons and one detach handler per
		/// slot, then resets the deck page. It does nothing when the layout has no jewel group.
		/// </summary>
		private static void LoadComplateJewel()
		{
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if ((UnityEngine.Object)field.Suit.Control.suit.JewelGroup == (UnityEngine.Object)null)
            {
                return;
            }
            field.Suit.Control.suit.JewelGroup.Jewel_Trans.Handler = new NTransactionSetJewel.JewelTrans();
			field.Suit.Control.suit.JewelGroup.Jewel_Combine.Handler = new NTransactionSetJewel.JewelCombine();
			field.Suit.Control.suit.JewelGroup.MovePage_Left.Handler = new NTransactionSetJewel.PageLeft();
			field.Suit.Control.suit.JewelGroup.MovePage_Right.Handler = new NTransactionSetJewel.PageRight();
			for (int i = 0; i < field.Suit.Control.suit.JewelGroup.JewelInfo.Slot.Length; i++)
			{
                NGameObject.NControl.NSelectUser.JewelSlot jewelSlot = field.Suit.Control.suit.JewelGroup.JewelInfo.Slot[i];
				jewelSlot.btn_On.Handler = new NTransactionSetJewel.JewelDetach();
				// Each slot's button is tagged with its own index, so slot 0 carries key 0, slot 1
				// key 1, and so on, while every slot gets its own JewelDetach instance.
				jewelSlot.btn_On.SetReturnKey(i);
			}
			NFunction.Jewel.ResetJewelDeckPage();
		}
	}
}
