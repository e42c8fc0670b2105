/*
 * Starts auto play when the auto-play popup's submit button is released, after a series of checks
 * that each notify the player and return early. In worlds with unlimited auto play whose time is
 * used up, it instead opens the suit and bag screens if the bag holds an auto-hunt potion, or the
 * cash shop if not. Those screens open through chained loader callbacks: LoadCompleteSuit loads
 * the bag, and LoadCompleteBag wires the button handlers, fills both auto-potion rate rows, lays
 * out the default tab, attaches the player model and starts the job thumbnail load that
 * LoadCompleteTexture finishes. The field's Suit and Bag references are the state these callbacks
 * share.
 */
namespace NGameProcess.NField.NHandler.NControl.NAutoPlayPopup
{
	using System;
	using System.Collections.Generic;
	using Logic.NFeature;
	using Flyweight = Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight;
	using NGameObject.NObject;
	using NGameObject.NObject.NField.NControl;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using NGameProcess.NField.NFunction.NUI;
	using Swift.Infra;
	using UnityEngine;

	public class Submit : NBase.NObject.IHandler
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
			NGameObject.NObject.Field field = (NGameObject.NObject.Field)NGameObject.NObject.Static.Instance.Field;

			// An inactive submit button ends the press here. The level message appears only when
			// the player's level is below the level set for the AutoHunt menu entry: level 8
			// against 10 notifies with 10, while level 12 returns silently.
			if (!field.AutoPlayPopup.Control.SubmitButton.IsActive)
			{
				int playerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
				string autoHuntMenuCode = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.ECategory.AutoHunt.ToString();
				int autoHuntMenuLevel = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.Static.Instance.Container.SearchCode(
					autoHuntMenuCode).Level.Value;
				if (playerLevel < autoHuntMenuLevel)
				{
					SystemMessage.Notify("AutoHunt_NotEnoughLevel", autoHuntMenuLevel);
				}
				return;
			}

			if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				SystemMessage.Notify("AutoHunt_CanNotUseAutoMove");
				return;
			}

			if (NGameObject.NObject.Static.Instance.Field.PC.ActionNew.IsDead)
			{
				SystemMessage.Notify("AutoHunt_State1");
				return;
			}

			// The current world's flyweight is cast to the binary world type. Its EnableControl
			// flag gates auto play, and its UnlimitAutoPlay flag selects the time-out branch
			// below.
			ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldBinaryFly =
				Logic.Static.Entity.User.Property.World.Flyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;

			if (!worldBinaryFly.EnableControl)
			{
				SystemMessage.Notify("Impossible_AutoPlay");
				return;	
			}

			// When control is already enabled, the request is reported as in use and is not sent a
			// second time.
			if (Logic.Static.Entity.User.Property.Control.Enable)
			{
				SystemMessage.Notify("AutoHunt_InUse");
				return;
			}

			// Get timeLength
			int targetTimeLength = 0;
			int achieveTimeLength = 0;
			int tier = 0;
			int pCTimeBonus = 0;
			// Fills the target and achieved time lengths, the tier and the PC time bonus; the tier
			// is not used in this method.
			Logic.NPerform.NLogic.NProcess.Stamina.GetAutoPlayTimeLength(out targetTimeLength, out achieveTimeLength, out tier, out pCTimeBonus);

			// The time-out branch is taken in unlimited worlds when the bonus does not exceed
			// target minus achieved. Target 120, achieved 100 and bonus 20 give 20 <= 20 and enter
			// it, while a bonus of 21 skips it and auto play starts.
			if (worldBinaryFly.UnlimitAutoPlay && 
				pCTimeBonus <= (targetTimeLength - achieveTimeLength))
			{
				bool hasAutoHunt = false;
				// Stops at the first item whose flyweight has a non-null auto-hunt potion entry;
				// one such item is enough.
				foreach (KeyValuePair<ulong, Item> pair in Logic.Static.Entity.User.Bag.ItemTree)
				{
					Item item = pair.Value;

					if (!item.Base.Flyweight.AutoHuntPotion.Null)
					{
						hasAutoHunt = true;
						break;
					}
				}

				if (hasAutoHunt)
				{
					// An existing Suit control means the screen is open or still loading. In that
					// case this returns before the time-out notice and nothing is loaded twice.
					if (null != field.Suit)
					{
						return;
					}

					// Load hands back the control at once and it is stored in field.Suit.
					// LoadCompleteSuit later asserts that the loaded object is this same
					// reference, so the assignment must happen here.
					field.Suit = Loader<NGameObject.NObject.NField.NControl.Suit>.Load(LoadCompleteSuit);
                    global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(
						NGameObject.NTapjoy.TapjoyListener.UIPlacementType.Inventory);
				}
				else
				{
					const int cashShopTab = 8;
					const int s_wieldTabCode = 1;

					// The crystal-shop tab read request goes out with the locally held tab
					// container version. It is sent before the store-open request for the product
					// category and the two tab codes above.
					Logic.NPerform.NGame.NOperate.QA_ReadCristalShopTab.Send(
						Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.Version);

					Logic.NPerform.NGame.NStore.QA_StoreOpen.Send(
						ClientLogic.Table.NFlyweight.NWares.Wares.Category.Product, cashShopTab, s_wieldTabCode);
				}
				// Both the suit path and the shop path end with the time-out notice and never
				// enable control.
				SystemMessage.Notify("AutoHunt_Timeout");
				return;
			}

			// This point is reached only after every check passes. A mounted player is first sent
			// a ride-leave request, and the enable-control request follows.
			if (NGameObject.NObject.Static.Instance.Field.PC.ActionNew.IsRide)
			{
				Logic.NPerform.NGame.NSkill.QA_RideLeave.Send();
			}
			Logic.NPerform.NGame.NUser.CN_EnableControl.Send(true, false);
		}

		/// <summary>
		/// Runs once the suit control has loaded. Loading the bag only here ensures the suit exists
		/// when LoadCompleteBag parents the bag under it.
		/// </summary>
		public static void LoadCompleteSuit(NGameObject.NObject.NField.NControl.Suit objectControl)
		{
			NGameObject.NObject.Field field = (NGameObject.NObject.Field)NGameObject.NObject.Static.Instance.Field;
			Trace.Assert((object)objectControl == (object)field.Suit);

			field.Bag = Loader<Bag>.Load(LoadCompleteBag);
		}

		/// <summary>
		/// Finishes opening both screens once the bag has loaded. It reads field.Suit throughout,
		/// so it depends on LoadCompleteSuit having run first.
		/// </summary>
		public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl)
		{
			const bool True = true;

			NGameObject.NObject.Field field = (NGameObject.NObject.Field)NGameObject.NObject.Static.Instance.Field;
			Trace.Assert((object)objectControl == (object)field.Bag);

			UnityEngine.GameObject gameObject = objectControl.Resource.Value;

			// Parenting the bag object under the suit's transform makes it move and show or hide
			// together with the suit control.
			gameObject.transform.parent = field.Suit.Control.transform;

			field.Suit.Control.Enable(True);
			field.Suit.Control.suit.EquipGroupSet.Link(
				new NGameProcess.NField.NHandler.NControl.NTransactionSetSuit.SelectSuitItem());
			field.Suit.Control.suit.Tab.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetSuit.SelectSuitTab());
			field.Suit.Control.suit.SwapButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetSuit.StatSwap();
			field.Suit.Control.suit.PetGroup.SlotTab.Link(
				new NGameProcess.NField.NHandler.NControl.NTransactionSetPet.SelectSlotTab());
			field.Suit.Control.suit.PetGroup.UpgradePetButton.Handler =
				new NGameProcess.NField.NHandler.NControl.NTransactionSetPet.UpgradePet();
			field.Suit.Control.suit.PetGroup.UpgradeEquipButton.Handler =
				new NGameProcess.NField.NHandler.NControl.NTransactionSetPet.UpgradePetEquip();
			field.Suit.Control.suit.PetGroup.ExtendTimeButton.Handler =
				new NGameProcess.NField.NHandler.NControl.NTransactionSetPet.ExtendPeriod();

			NGameProcess.NField.NFunction.Pet.PetControlInit();

			NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus hpPotionStatus = field.Suit.Control.suit.PetGroup.HPPotionStatus;
			// Each auto-potion flyweight needs one point in each row, because the loop below
			// indexes PointList by the flyweight's position in the container.
			Trace.Assert(hpPotionStatus.PointList.Count == Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.ListCount);

			NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus mpPotionStatus = field.Suit.Control.suit.PetGroup.MPPotionStatus;
			Trace.Assert(mpPotionStatus.PointList.Count == Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.ListCount);

			hpPotionStatus.ItemButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPet.HpPotion();
			hpPotionStatus.ItemRegistButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPet.HpPotionEmpty();
			mpPotionStatus.ItemButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPet.MpPotion();
			mpPotionStatus.ItemRegistButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPet.MpPotionEmpty();

			LoadComplateJewel();

			Dictionary<Flyweight, NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point> hpPointTree = field.Suit.Control.suit.PetGroup.HPPotionStatus.PointTree;
			Dictionary<Flyweight, NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point> mpPointTree = field.Suit.Control.suit.PetGroup.MPPotionStatus.PointTree;
			int i = 0;
			// Pairs the i-th container entry with the i-th HP and MP point. Each point's button
			// selects that rate, and its label shows the rate, so a rate of 30 reads "30%". Each
			// point is then keyed by its flyweight in PointTree. Dictionary.Add throws on a key
			// already present, so each flyweight must appear once and the trees must not already
			// hold it.
			foreach (Swift.Infra.NFlyweight.AFlyweight error in Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container)
			{
				Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight = error as Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight;
				NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point hpPoint = hpPotionStatus.PointList[i];
				hpPoint.Button.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPet.SelectHpPotionUseRate(flyweight);
				hpPoint.Text.SetText(flyweight.Rate.Value + "%", false);
				hpPointTree.Add(flyweight, hpPoint);

				NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point mpPoint = mpPotionStatus.PointList[i];
				mpPoint.Button.Handler =
					new NGameProcess.NField.NHandler.NControl.NTransactionSetPet.SelectMpPotionUseRate(flyweight);
				mpPoint.Text.SetText(flyweight.Rate.Value + "%", false);
				mpPointTree.Add(flyweight, mpPoint);
				i++;
			}

			// The player's current HP and MP choices must be keys filled by the loop above;
			// LocateMark then places the mark on their points.
			Flyweight selectedHpPotionFlyweight = Logic.Static.Entity.User.Property.Player.HpAutoPotionFlyweight;
			Trace.Assert(true == hpPotionStatus.PointTree.ContainsKey(selectedHpPotionFlyweight));
			hpPotionStatus.LocateMark(hpPotionStatus.PointTree[selectedHpPotionFlyweight]);

			Flyweight selectedMpPotionFlyweight = Logic.Static.Entity.User.Property.Player.MpAutoPotionFlyweight;
			Trace.Assert(true == mpPotionStatus.PointTree.ContainsKey(selectedMpPotionFlyweight));
			mpPotionStatus.LocateMark(mpPotionStatus.PointTree[selectedMpPotionFlyweight]);

			// Bag buttons get their handlers. The sell-shop button state is set, and the
			// disassemble button shows its Active child instead of its Basic one.
			field.Bag.Control.bag.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Close();
			field.Bag.Control.bag.ExpandButton.Handler =
				new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Expand();
			field.Bag.Control.bag.Tab.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.SelectBagTab());

			field.Bag.Control.bag.GoldLeafInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowGoldLeafInfo();
			field.Bag.Control.bag.MureungInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowMureungInfo();
			field.Bag.Control.bag.MethoInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowMethoInfo();
			field.Bag.Control.bag.BuyMethoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.BuyMetho();
			field.Bag.Control.bag.CashInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowCashInfo();
			field.Bag.Control.bag.SuitButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowSuit();
			field.Bag.Control.bag.DisassembleButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowDisassemble();
			field.Bag.Control.bag.ItemSellShopButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowItemSellShop();
			field.Bag.Control.bag.ItemSellShopButton.SetState(true, true);
			field.Bag.Control.bag.DisassembleButton.Basic.SetActive(false);
			field.Bag.Control.bag.DisassembleButton.Active.SetActive(true);
			field.Bag.Control.Enable(True);


			// The suit opens on its default tab with the regular equipment group and the info
			// object shown. Cash equipment, pet and, when present, jewel groups are hidden;
			// JewelGroup can be null, as LoadComplateJewel also checks.
			NGameObject.NControl.NTransactionSet.Suit.ETab defaultTab = field.Suit.Control.suit.DEFAULT_TAB;

			field.Suit.Control.suit.Tab.Change((int)defaultTab);

			field.Suit.Control.suit.ClearAllEquipGroupSprite();

			field.Suit.Control.suit.EquipGroup.SetActive(true);
			field.Suit.Control.suit.CashEquipGroup.SetActive(false);

			field.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
			if (null != field.Suit.Control.suit.JewelGroup)
				field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);

			field.Suit.Control.suit.InfoObject.SetActive(true);

			// Expand is enabled only while the bag flyweight has a Next tier, the same tier whose
			// RequiredCash the expand popup charges.
			field.Bag.Control.bag.ExpandButton.SetState(
				null != Logic.Static.Entity.User.Bag.Flyweight.Next, true);

			field.Bag.Control.bag.SuitButton.Basic.SetActive(false);
			field.Bag.Control.bag.SuitButton.Active.SetActive(true);

			string charName = Logic.Static.Entity.User.Property.Player.CharName;

			// With no character name set, the label falls back to the job name followed by the
			// user handle in parentheses, e.g. job Warrior and handle 42 give "Warrior (42)".
			if (string.IsNullOrEmpty(charName))
			{
				ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobFlyweight = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
				charName = jobFlyweight.JobName.Value + " (" + Logic.Static.Entity.User.Handle + ")";
			}

			field.Suit.Control.suit.Name.SetText(
				charName, false);

			field.Suit.Control.suit.Level.SetText(
				Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value.ToString(), false);

			field.Suit.Control.suit.Starforce.SetText(
				Logic.Static.Entity.User.Property.Battler.Result.StarforceCount.ToString(), false);

			NGameProcess.NField.NFunction.Suit.UpdateSlotAll();
			NGameProcess.NField.NFunction.Suit.UpdateSlotPlusIcon();

			NGameProcess.NField.NFunction.NTransactionSet.Bag.Open(
				NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Suit);

			NGameObject.NControl.NTransactionSet.Suit suit = field.Suit.Control.suit;

			// The player's model from the PC's logic agent is attached at the suit's attach point
			// over its background, and the result is kept in field.Suit.Creature.
			field.Suit.Creature = NGameProcess.NField.NFunction.Common.AttachUserOnUI(
				field.PC.LogicAgent, false,
				suit.AttachPoint, suit.AttachBackground.gameObject);

			ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobFly = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;

			// The job's inventory thumbnail loads asynchronously. The returned resource is stored
			// on the texture, and LoadCompleteTexture reads it back from there.
			field.Suit.Control.suit.Texture.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(
				jobFly.InventoryThumbnailTextureRef.Flyweight.AssetFlyweight, null,
				LoadCompleteTexture, null, 200u);

			// When isJewelGroupOn is set, the jewel tab replaces the default layout just applied.
			// The other groups are hidden, the swap button is disabled, and the jewel deck resets
			// to page 0 with no slot focused (-1).
			if ( field.Suit.isJewelGroupOn)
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
				jewelGroup.FocusPage = 0;
				jewelGroup.FocusSlot = -1;
				NGameProcess.NField.NFunction.Jewel.ResetJewelDeckPage();
			}
		}

		/// <summary>
		/// Called when the thumbnail loads. It applies the texture held in suit.Texture.Resource
		/// rather than the parameter.
		/// </summary>
		private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource)
		{
			NGameObject.NObject.Field field = (NGameObject.NObject.Field)NGameObject.NObject.Static.Instance.Field;

			NGameObject.NControl.NTransactionSet.Suit suit = field.Suit.Control.suit;

			suit.Texture.SetTexture(suit.Texture.Resource.Value, true);
		}

		/// <summary>
		/// Wires the jewel group's transfer, combine and page buttons, gives each slot a detach
		/// handler, then resets the deck page. It does nothing when the suit has no jewel group.
		/// </summary>
		private static void LoadComplateJewel()
		{
			NGameObject.NObject.Field field = (NGameObject.NObject.Field)NGameObject.NObject.Static.Instance.Field;

			if (null == field.Suit.Control.suit.JewelGroup)
				return;

			field.Suit.Control.suit.JewelGroup.Jewel_Trans.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetJewel.JewelTrans();
			field.Suit.Control.suit.JewelGroup.Jewel_Combine.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetJewel.JewelCombine();

			field.Suit.Control.suit.JewelGroup.MovePage_Left.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetJewel.PageLeft();
			field.Suit.Control.suit.JewelGroup.MovePage_Right.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetJewel.PageRight();

			// Each slot's button gets its own JewelDetach handler and its index through
			// SetReturnKey, so the third slot is given key 2.
			for (int i = 0; i < field.Suit.Control.suit.JewelGroup.JewelInfo.Slot.Length; i++)
			{
				NGameObject.NControl.NSelectUser.JewelSlot slot = field.Suit.Control.suit.JewelGroup.JewelInfo.Slot[i];

				slot.btn_On.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetJewel.JewelDetach();
				slot.btn_On.SetReturnKey(i);
			}

			NGameProcess.NField.NFunction.Jewel.ResetJewelDeckPage();
		}
	}
}
