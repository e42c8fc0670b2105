/*
 * Opens the equipment suit view together with the bag through a chain of asynchronous UI loads.
 * OnUp starts the Suit load unless field.Suit is already set. LoadCompleteSuit then starts the Bag
 * load, and LoadCompleteBag does the rest. The Suit must exist before the Bag finishes, because
 * the bag object is parented under the suit's transform. LoadCompleteBag wires the button
 * handlers, builds the auto-potion rate points from the AutoPotion table, and fills in the name,
 * level and star-force labels. It then opens the bag on its Suit tab, attaches a character preview
 * and starts a thumbnail texture load. If the jewel group was showing before, it switches back to
 * the jewel tab.
 */
using System.Collections.Generic;
using UnityEngine;
using NBase.NProcess;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NTransactionSet;

using Logic.NFeature;

using Logic.NTable.NFlyweight;



namespace NGameProcess.NField.NHandler.NControl.NMenu
{
	public class Bag : NBase.NObject.IHandler
	{
		public Bag()
		{

		}

		public void OnDown()
		{

		}
		public void OnLongDown()
		{}
		public void OnHover()
		{
			
		}

		public void OnUp()
		{
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // Once field.Suit holds a control, another press starts no second load. It only
            // disables the menu and returns.
            if (field.Suit != null)
            {
                NFunction.NUI.Menu.Disable(true);

                return;
            }

            // The returned control is stored in field.Suit, which LoadCompleteSuit asserts is the
            // control it receives. After the load starts, the main handler's listener is asked for
            // the inventory UI placement.
            field.Suit = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Suit>.Load(LoadCompleteSuit);
            global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.Inventory);
        }

        /// <summary>
        /// Callback for the Suit load. It asserts the loaded control is the one stored in
        /// field.Suit, then chains the Bag load.
        /// </summary>
        public static void LoadCompleteSuit(NGameObject.NObject.NField.NControl.Suit objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            NFunction.NUI.Menu.Disable(true);
            Swift.Infra.Trace.Assert(objectControl == field.Suit);

            // The Bag load starts only here, after the Suit has loaded, so LoadCompleteBag can
            // rely on field.Suit.Control.
            field.Bag = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadCompleteBag);
        }

        /// <summary>
        /// Callback for the Bag load, and the step that sets up the whole suit and bag UI.
        /// </summary>
        public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            Swift.Infra.Trace.Assert(objectControl == field.Bag);

            GameObject gameObject = objectControl.Resource.Value;
            // The bag object is re-parented under the suit control's transform, so it moves and
            // shows with the suit.
            gameObject.transform.parent = field.Suit.Control.transform;

            field.Suit.Control.Enable(true);
            field.Suit.Control.suit.EquipGroupSet.Link(new NTransactionSetSuit.SelectSuitItem());
            field.Suit.Control.suit.Tab.Link(new NTransactionSetSuit.SelectSuitTab());
            field.Suit.Control.suit.SwapButton.Handler = new NTransactionSetSuit.StatSwap();

            field.Suit.Control.suit.PetGroup.SlotTab.Link(new NTransactionSetPet.SelectSlotTab());
            field.Suit.Control.suit.PetGroup.UpgradePetButton.Handler = new NTransactionSetPet.UpgradePet();
            field.Suit.Control.suit.PetGroup.UpgradeEquipButton.Handler = new NTransactionSetPet.UpgradePetEquip();
            field.Suit.Control.suit.PetGroup.ExtendTimeButton.Handler = new NTransactionSetPet.ExtendPeriod();

            NFunction.Pet.PetControlInit();

            field.Suit.MovePositionToLiberationKey = false;

            // auto pot setting
            NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus hpAutopot = field.Suit.Control.suit.PetGroup.HPPotionStatus;
            // The loop below indexes PointList by row position for every AutoPotion table row. A
            // list shorter than the table would throw, so both HP and MP lists must match the
            // table count.
            Swift.Infra.Trace.Assert(hpAutopot.PointList.Count == Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.ListCount);
            NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus mpAutopot = field.Suit.Control.suit.PetGroup.MPPotionStatus;
            Swift.Infra.Trace.Assert(mpAutopot.PointList.Count == Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.ListCount);

            hpAutopot.ItemButton.Handler = new NTransactionSetPet.HpPotion();
            hpAutopot.ItemRegistButton.Handler = new NTransactionSetPet.HpPotionEmpty();
            mpAutopot.ItemButton.Handler = new NTransactionSetPet.MpPotion();
            mpAutopot.ItemRegistButton.Handler = new NTransactionSetPet.MpPotionEmpty();

            // The jewel handlers are wired before the tab setup below, which can later switch to
            // the jewel group.
            LoadComplateJewel();

            // These trees map each AutoPotion flyweight to its UI point and are filled by the
            // loop. Dictionary.Add throws on a key that is already present, so each flyweight must
            // be absent from the tree beforehand.
            Dictionary<Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight, NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point> hpPointDictionary = field.Suit.Control.suit.PetGroup.HPPotionStatus.PointTree;
            Dictionary<Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight, NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point> mpPointDictionary = field.Suit.Control.suit.PetGroup.MPPotionStatus.PointTree;

            int nI = 0;
            // The loop pairs the table rows with list points by order. For example, the third row
            // (nI = 2) with Rate 50 labels both PointList[2] entries "50%" and binds their buttons
            // to that flyweight.
            foreach (var item in Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container)
            {
                Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight autoPotionFlyWeight = item as Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight;
                NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point hpPoint = hpAutopot.PointList[nI];

                hpPoint.Button.Handler = new NTransactionSetPet.SelectHpPotionUseRate(autoPotionFlyWeight);
                hpPoint.Text.SetText(autoPotionFlyWeight.Rate.Value + "%", false);
                hpPointDictionary.Add(autoPotionFlyWeight, hpPoint);


                NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus.Point mpPoint = mpAutopot.PointList[nI];
                mpPoint.Button.Handler = new NTransactionSetPet.SelectMpPotionUseRate(autoPotionFlyWeight);
                mpPoint.Text.SetText(autoPotionFlyWeight.Rate.Value + "%", false);
                mpPointDictionary.Add(autoPotionFlyWeight, mpPoint);

                nI++;
            }

            // The player's saved HP setting must be a key filled in above. The indexer would throw
            // otherwise. LocateMark places the marker on that point.
            Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight playerHpAutopotFlyWeight = Logic.Static.Entity.User.Property.Player.HpAutoPotionFlyweight;
            Swift.Infra.Trace.Assert(true == hpAutopot.PointTree.ContainsKey(playerHpAutopotFlyWeight));
            hpAutopot.LocateMark(hpAutopot.PointTree[playerHpAutopotFlyWeight]);

            Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight playerMpAutopotFlyWeight = Logic.Static.Entity.User.Property.Player.MpAutoPotionFlyweight;
            Swift.Infra.Trace.Assert(true == mpAutopot.PointTree.ContainsKey(playerMpAutopotFlyWeight));
            mpAutopot.LocateMark(mpAutopot.PointTree[playerMpAutopotFlyWeight]);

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
            field.Bag.Control.bag.ItemSellShopButton.SetState(true, true);

			field.Bag.Control.bag.DisassembleButton.Basic.SetActive(false);
			field.Bag.Control.bag.DisassembleButton.Active.SetActive(true);

            field.Bag.Control.Enable(true);

            // The suit starts on its default tab, with only the equipment group and info object
            // visible and the cash, pet and jewel groups hidden.
            NGameObject.NControl.NTransactionSet.Suit.ETab defaultTab = field.Suit.Control.suit.DEFAULT_TAB;
            field.Suit.Control.suit.Tab.Change((int)defaultTab);
            field.Suit.Control.suit.ClearAllEquipGroupSprite();
            field.Suit.Control.suit.EquipGroup.SetActive(true);
            field.Suit.Control.suit.CashEquipGroup.SetActive(false);
            field.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
            field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
            field.Suit.Control.suit.InfoObject.SetActive(true);

            // expand
            field.Bag.Control.bag.ExpandButton.SetState(null != Logic.Static.Entity.User.Bag.Flyweight.Next, true);
            // tab
            field.Bag.Control.bag.SuitButton.Basic.SetActive(false);
            field.Bag.Control.bag.SuitButton.Active.SetActive(true);

            // 명칭/레벨
            string name = Logic.Static.Entity.User.Property.Player.CharName;

            // When the character has no name, the label shows the job name followed by the user
            // handle in parentheses.
            if (string.IsNullOrEmpty(name))
            {
                ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight logicFlyWeight = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
                name = logicFlyWeight.JobName.Value + " (" + Logic.Static.Entity.User.Handle + ")";
            }
            field.Suit.Control.suit.Name.SetText(name, false);
            // The level label shows Level.Index.Value, and the star-force label shows the
            // battler's StarforceCount.
            field.Suit.Control.suit.Level.SetText(Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value.ToString(), false);
            field.Suit.Control.suit.Starforce.SetText(Logic.Static.Entity.User.Property.Battler.Result.StarforceCount.ToString(), false);

            // 세트
            NFunction.Suit.UpdateSlotAll();
            NFunction.Suit.UpdateSlotPlusIcon();

			// Opens the bag UI in its Suit type, after all handlers and labels are in place.
			NFunction.NTransactionSet.Bag.Open(NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.Suit);


			// Preview Anim
			NGameObject.NControl.NTransactionSet.Suit suitInventory = field.Suit.Control.suit;
			// The user's character is attached to the suit's attach point for preview, and the
			// result is kept in field.Suit.Creature.
			field.Suit.Creature = NFunction.Common.AttachUserOnUI(field.PC.LogicAgent, false, suitInventory.AttachPoint, suitInventory.AttachBackground.gameObject);

			ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight jobFlyweight = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
			// The async texture handle is stored in Texture.Resource, which LoadCompleteTexture
			// reads back when the load finishes.
			field.Suit.Control.suit.Texture.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(jobFlyweight.InventoryThumbnailTextureRef.Flyweight.AssetFlyweight, null, LoadCompleteTexture, null, 200);

			// [ Inventory에서 Jewel로 돌아왔을때.. ]
			if (field.Suit.isJewelGroupOn == true)
			{
				// Reached when the jewel group was on. All groups are hidden first, then only the
				// jewel group is shown. The swap button is disabled, and the focus is reset to
				// page 0 with slot -1, meaning no slot selected, before the deck page is reset.
				NGameObject.NControl.NTransactionSet.Suit.ETab tab = NGameObject.NControl.NTransactionSet.Suit.ETab.Jewel;
				NGameObject.NObject.Field Field = NGameObject.NObject.Static.Instance.Field;
				Field.Suit.SelectedSuitTabCode = tab.ToString();
				Field.Suit.Control.suit.Tab.Change((int)tab);
				Field.Suit.Control.suit.EquipGroup.SetActive(false);
				Field.Suit.Control.suit.CashEquipGroup.SetActive(false);
				Field.Suit.Control.suit.PetGroup.gameObject.SetActive(false);
				Field.Suit.Control.suit.InfoObject.SetActive(false);
				Field.Suit.Control.suit.JewelGroup.gameObject.SetActive(false);
				Field.Suit.Control.suit.SwapButton.Disable();

				Field.Suit.Control.suit.JewelGroup.gameObject.SetActive(true);

				NGameObject.NControl.NTransactionSet.Jewel jewelControl = Field.Suit.Control.suit.JewelGroup;
				jewelControl.FocusPage = 0;
				jewelControl.FocusSlot = -1;

				NFunction.Jewel.ResetJewelDeckPage();
			}
		}

		/// <summary>
		/// Applies the loaded texture by reading Resource.Value from the handle stored on the suit
		/// texture, not from the callback's own argument.
		/// </summary>
		private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.NTransactionSet.Suit suitInventory = field.Suit.Control.suit;
			suitInventory.Texture.SetTexture(suitInventory.Texture.Resource.Value, true);
		}

        /// <summary>
        /// Wires the jewel group's buttons, or returns early when the suit has no JewelGroup.
        /// </summary>
        private static void LoadComplateJewel()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.Suit.Control.suit.JewelGroup == null)
            {
                return;
            }

            field.Suit.Control.suit.JewelGroup.Jewel_Trans.Handler = new NTransactionSetJewel.JewelTrans();
            field.Suit.Control.suit.JewelGroup.Jewel_Combine.Handler = new NTransactionSetJewel.JewelCombine();
            field.Suit.Control.suit.JewelGroup.MovePage_Left.Handler = new NTransactionSetJewel.PageLeft();
            field.Suit.Control.suit.JewelGroup.MovePage_Right.Handler = new NTransactionSetJewel.PageRight();
            for (int i = 0; i < field.Suit.Control.suit.JewelGroup.JewelInfo.Slot.Length; ++i)
            {
                NGameObject.NControl.NSelectUser.JewelSlot jewelslot = field.Suit.Control.suit.JewelGroup.JewelInfo.Slot[i];
                jewelslot.btn_On.Handler = new NTransactionSetJewel.JewelDetach();
                // Each detach button carries its slot index as its return key, so slot 3's button
                // returns 3 to its JewelDetach handler.
                jewelslot.btn_On.SetReturnKey(i);
            }

            NFunction.Jewel.ResetJewelDeckPage();
        }
	}
}
