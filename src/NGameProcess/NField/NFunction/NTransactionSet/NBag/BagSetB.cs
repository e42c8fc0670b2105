/*
 * Draws inventory items into bag slots and runs item selection for the disassembly screen. Common
 * holds static helpers that switch the marks and widgets of one BagSlot (expiry, ability
 * comparison, jewel text, label, potential, upgrade), write the bag capacity text and look for new
 * items. DisassembleBag is the IBag used while the disassembly screen is open: SetSlot draws a
 * slot and then calls the Common helpers in a fixed order, and SelectSlot adds or removes an item
 * in the disassembly list. SelectSlot keeps SelectedTree, the list rows, the item count and
 * TotalMetho in step. All state is shared through the singleton Field's Bag and DisassembleNew
 * controls, which Close unloads.
 */
namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
	using System;
	using System.Collections.Generic;
	using NGameObject.NControl.NTransactionSet;
	using NGameObject.NObject.NStatic.NBag;
	using NGameProcess.NField.NFunction.NResource.NUI;

	public static class Common
	{
		/// <summary>
		/// When the item is not expired, only ExpiredMark is hidden and the other marks stay as
		/// they are. SetSlot calls this last, so for an expired item it hides the black impossible
		/// mark and any destroyed-upgrade mark that the earlier steps showed.
		/// </summary>
		public static void SetExpiredInfo(BagSlot slot, Logic.NFeature.Item item)
		{
			if (item.Period.IsExpire == false)
			{
				slot.ExpiredMark.SetActive(false);
				return;
			}

			// 마크 정보 삽입
			slot.ImpossibleMarkBlack.SetActive(false);
			slot.UpgradeDestroyed.SetActive(false);
			slot.ExpiredMark.SetActive(true);
		}

		/// <summary>
		/// Hides the single, double and jewel ability widgets. Each one is checked with activeSelf
		/// first, so a widget that is already hidden is left alone.
		/// </summary>
		static void disableSlot(BagSlot slot)
		{
			if (slot.AbilitySingle.gameObject.activeSelf)
			{
				slot.AbilitySingle.Disable();
			}
			
			if (slot.AbilityDouble.gameObject.activeSelf)
			{
				slot.AbilityDouble.gameObject.SetActive(false);
			}
						
			if (slot.AbilityJewel.gameObject.activeSelf)
			{
				slot.AbilityJewel.gameObject.SetActive(false);
			}			
		}

		/// <summary>
		/// Fills the ability comparison through CompareAbility. The widgets are hidden when there
		/// is no data, when the player's job or gender does not fit the item, or when the item is
		/// sealed. Otherwise each ability entry is written into the slot.
		/// </summary>
		public static void SetAbilityCompareInfo(BagSlot slot, Logic.NFeature.Item item)
		{
            CompareAbility.AbilityObject info = new CompareAbility.AbilityObject();

			CompareAbility.SetAbilityCompareInfo(out info, item.Base.Flyweight, item);
			if (info.Exist == false)
			{
				disableSlot(slot);
				return;
			}

			if (false == item.Base.Flyweight.Equip.JobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, item.Base.Flyweight))
			{
				disableSlot(slot);
				return;
			}


			// A null GenderRef skips the gender check, so only items that name a gender are
			// compared with the player's gender.
			if(item.Base.Flyweight.Equip.GenderRef!=null)
				if(!item.Base.Flyweight.Equip.GenderRef.Equals(Logic.Static.Entity.User.Property.Player.Gender)) {
				disableSlot(slot);
				return;
			}

			if(item.Equip.IsSealed == true) {
				disableSlot(slot);
				return;
			}

			// The first entry shows the single widget. Any later entry switches to the double
			// widget and hides the single one. With two entries, the first pass enables
			// AbilitySingle and the second pass replaces it with AbilityDouble.
			int count = 0;
			foreach (CompareAbility.AbilityObject.AblilityData data in info.AbilityList)
			{
				if (count == 0)
				{
					slot.AbilitySingle.Enable();
					slot.AbilitySingleIcon.SetSprite(data.iconName, true);

					slot.AbilitySingle.SetColor(data.fontColor);
					slot.AbilitySingle.SetText(data.Value);

					if (slot.AbilityDouble.gameObject.activeSelf)
					{
						slot.AbilityDouble.gameObject.SetActive(false);
					}
					
					if (slot.AbilityJewel.gameObject.activeSelf)
					{
						slot.AbilityJewel.gameObject.SetActive(false);
					}
				}
				else
				{
					slot.AbilityDouble.gameObject.SetActive(true);

					if (slot.AbilitySingle.gameObject.activeSelf)
					{
						slot.AbilitySingle.Disable();
					}

					if (slot.AbilityJewel.gameObject.activeSelf)
					{
						slot.AbilityJewel.gameObject.SetActive(false);
					}
				}

				// The double lists are filled on every pass, the first one included, so they need
				// at least as many elements as there are entries, or the indexer throws.
				slot.AbilityDoubleIconList[count].SetSprite(data.iconName, true);

				slot.AbilityDoubleTextList[count].SetColor(data.fontColor);
				slot.AbilityDoubleTextList[count].SetText(data.Value);

				count++;
			}
		}

		/// <summary>
		/// Shows the jewel widget and sets its child text to the jewel option text with the value
		/// part cut off.
		/// </summary>
		public static void SetAbilityJewelInfo(BagSlot slot, Logic.NFeature.Item item)
		{
			slot.AbilityJewel.gameObject.SetActive(true);

			// 글자
			UIBase.NComponent.CUIText dataText = slot.AbilityJewel.gameObject.GetComponentInChildren<UIBase.NComponent.CUIText>();
			if (null != dataText)
			{
				string text = JewelCombine.GetOptionText(item.Base.Flyweight.Jewel.OptionCode.Option);

				// Keeps the text up to one character before the first '+'. With "Attack +5", '+'
				// is at index 7 and the result is "Attack". The text must contain '+' at index 1
				// or later; otherwise Substring throws.
				int endIndex = text.IndexOf("+");
				string refineString = text.Substring(0, endIndex - 1);

				string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIBagListItem_Jewel_LableSplit");
				// The localized message holds separators split by '/'. For each non-empty
				// separator found, the text is cut at its last position, for example after four
				// characters if it is found at index 4. The cut reads from text, but refineString
				// is a prefix of text, so the positions agree. A later separator overrides an
				// earlier cut.
				string[] messageCollection = message.Split('/');
				for (int n = 0; n < messageCollection.Length; n++)
				{
					if (messageCollection[n].Length <= 0)
						continue;

					int spaceIndex = refineString.LastIndexOf(messageCollection[n]);
					if (spaceIndex >= 0)
					{
						refineString = text.Substring(0, spaceIndex);
					}
				}
				
				dataText.SetText(refineString);
			}
		}

		/// <summary>
		/// Shows the label icon only for equipment whose flyweight is a masterpiece type and that
		/// has a label flyweight.
		/// </summary>
		public static void SetLabelInfo(BagSlot slot, Logic.NFeature.Item item)
		{
			if (item.Equip == null)
			{
				slot.Label.Disable();
				return;
			}

			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item_fly = item.Base.Flyweight;

			/// <summary>
			/// 마스터피스 타입 여부.
			/// </summary>
			if (item_fly.Equip.MasterPiece.Null)
			{
				slot.Label.Disable();
				return;
			}

			// The label is enabled before the null check and disabled again if the label flyweight
			// is missing.
			slot.Label.Enable();

			Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight item_label = item.Equip.LabelFlyweight;

			if (item_label == null)
			{
				slot.Label.Disable();
				return;
			}

			slot.Label.SetSprite(item_label.IconName.Value);
		}
		/// <summary>
		/// Shows the potential grade icon for potential-type equipment, or the default icon while
		/// the item is not yet valued.
		/// </summary>
		public static void SetPotentialInfo(BagSlot slot, Logic.NFeature.Item item)
		{
			if (item.Equip == null)
			{
				slot.Potential.Disable();
				return;
			}

			// Returns without touching the Potential widget, so a sealed item keeps whatever state
			// that widget already had.
			if (item.Equip.IsSealed == true) {
				//봉인템일경우 포텐셜 표시 없음.
				return;
			}

			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item_fly = item.Base.Flyweight;
			/// <summary>
			/// 포텐셜 타입 여부.
			/// </summary>
			if (item_fly.Equip.Potential.Null)
			{
				slot.Potential.Disable();
				return;
			}

			if (item.Equip.GetValued() == false)
			{
				slot.Potential.Enable();
				slot.Potential.SetDefault();
				return;
			}

			slot.Potential.Enable();
			// The grade index from the item selects the grade flyweight. If that lookup gives
			// null, the widget stays enabled and no new sprite is set.
			ushort pg_index = item.Equip.GetPotentialGrade();
			Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight pf =
				Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[pg_index];

			if (pf == null)
				return;

			slot.Potential.SetSprite(pf.BagIconName);
		}
		/// <summary>
		/// Clears UpgradeDestroyed on each path except the sealed one, which shows it in place of
		/// the upgrade text.
		/// </summary>
		public static void SetUpgradeInfo(BagSlot slot, Logic.NFeature.Item item)
		{
			if (item.Equip == null)
			{
				slot.Upgrade.Disable();
				slot.UpgradeDestroyed.SetActive(false);
				return;
			}

			/// <summary>
			/// 강화템여부.
			/// </summary>
			if (item.Base.Flyweight.Equip.Upgrade.Null)
			{
				slot.Upgrade.Disable();
				slot.UpgradeDestroyed.SetActive(false);
				return;
			}

            //봉인템이면 파괴된 강화석을 표시
            if(item.Equip.IsSealed == true) {
                slot.Upgrade.Disable();
				slot.UpgradeDestroyed.SetActive(true);
				return;
            }


			if (item.Equip.Count == 0)
			{
				slot.Upgrade.Disable();
				slot.UpgradeDestroyed.SetActive(false);
				return;
			}

			slot.UpgradeDestroyed.SetActive(false);
			// A count at or above MaxLevel is shown as "M". With MaxLevel 10, a count of 10 shows
			// "M" and a count of 7 shows "7".
			if (item.Base.Flyweight.Equip.Upgrade.MaxLevel <= item.Equip.Count)
			{
				slot.Upgrade.SetText("M");
				slot.Upgrade.Enable();
				return;
			}

			slot.Upgrade.SetText(item.Equip.Count);
			slot.Upgrade.Enable();
		}
		/// <summary>
		/// Writes the capacity text for the selected bag tab. It stops early if there is no bag
		/// control or the tab code or package cannot be found.
		/// </summary>
		public static void UpdateSlotInfo()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (field.Bag == null || null == field.Bag.Control)
			{
				return;
			}

			string pkCode = field.Bag.SelectedBagTabCode;

			// A missing code is thrown and caught right away so that it reaches Crittercism as a
			// handled exception before the method returns.
			try
			{
				if (pkCode == null)
				{
					throw new Exception("packagecode is null");
				}
			}
			catch (Exception ex)
			{
				Crittercism.LogHandledException(ex);
				return;
			}

			Logic.NTable.NFlyweight.NItem.Package.Flyweight pkFly = (object)Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(pkCode) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
			try
			{
				if (pkFly == null)
				{
					throw new Exception("packageFly is null");
				}
			}
			catch (Exception ex)
			{
				Crittercism.LogHandledException(ex);
				return;
			}
			Logic.NTable.NFlyweight.NItem.PackagePlace.Flyweight placeFly = pkFly.Place.Flyweight;

			int remainSpace;
			int userSpace;
			int count;
			// An unlimited place shows ItemTree.Count minus NumerableItemCount, followed by " /
			// ∞". A limited place shows NumerableItemCount over Size: 30 items in a bag of size 50
			// give "30 / 50".
			if (placeFly.Limit.Value == false)
			{
				remainSpace = Logic.Static.Entity.User.Bag.ItemTree.Count - Logic.Static.Entity.User.Bag.NumerableItemCount;
				field.Bag.Control.bag.SlotInfoDouble.SetText(remainSpace + " / ∞");
			}
			else
			{
				count = Logic.Static.Entity.User.Bag.NumerableItemCount;
				userSpace = Logic.Static.Entity.User.Bag.Size;

				field.Bag.Control.bag.SlotInfoDouble.SetText(count + " / " + userSpace);
			}
		}
        /// <summary>
        /// Returns Size minus NumerableItemCount. The result is not clamped, so it goes below zero
        /// if the count exceeds the size.
        /// </summary>
        public static int GetRemainSpace()
        {
            int max = Logic.Static.Entity.User.Bag.Size;
            int current = Logic.Static.Entity.User.Bag.NumerableItemCount;

            return max - current;

        }

        /// <summary>
        /// Walks every place, package and item of the global bag and returns true at the first item
        /// flagged IsNew.
        /// </summary>
        public static bool IsExistNewItem()
		{
			foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.PackagePlace.Flyweight, Place> pair in NGameObject.NObject.Static.Instance.Global.Bag)
			{
				foreach (KeyValuePair<string, Package> subPair in pair.Value)
				{
					foreach (KeyValuePair<uint, Package.Item> p in subPair.Value.DicItem)
					{
						Package.Item item = p.Value;
						if(!item.IsNew)
							continue;


						return true;
					}
				}
			}

			return false;
		}
	}

	/// <summary>
	/// IBag for the disassembly screen. Slot drawing and tapping here read and change
	/// field.DisassembleNew, so that control must be loaded while this bag is in use.
	/// </summary>
	public class DisassembleBag :
		IBag
	{
		#region IBag member functions

		public DisassembleBag() {}

		#region properties

		/// <summary>
		/// Every instance uses the bag's shared default position.
		/// </summary>
		public UnityEngine.Vector2 Position
		{
			get
			{
				return NGameObject.NControl.NTransactionSet.Bag.DEFAULT_POSITION;
			}
		}

		#endregion

		/// <summary>
		/// Detaches the bag transform, clears the selection and unloads both the disassembly and
		/// bag controls, setting their fields to null. The Suit is loaded and the Tapjoy inventory
		/// placement is requested only when no Suit is loaded yet.
		/// </summary>
		public void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.Bag.Control.transform.parent = null;
			
			field.DisassembleNew.SelectedTree.Clear();
			Loader<NGameObject.NObject.NField.NControl.DisassembleNew>.Unload(field.DisassembleNew);
			field.DisassembleNew = null;

			Loader<NGameObject.NObject.NField.NControl.Bag>.Unload(field.Bag);
			field.Bag = null;

			if (null != field.Suit)
				return;

			field.Suit = Loader<NGameObject.NObject.NField.NControl.Suit>.Load(new Loader<NGameObject.NObject.NField.NControl.Suit>.LoadSuccess(NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Inventory.LoadCompleteSuit));

			global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.Inventory);
		}

		public void SetSlot(BagSlot slot, Logic.NFeature.Item item)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFly = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			int v = Logic.NFeature.Item.GetStackCount(item);
			// A stack of 1 shows no number. Any other count is shown as digits.
			string stackString = (v == 1 ? string.Empty : v.ToString());

			slot.ItemCount.SetText(stackString);

			slot.ItemIcon.SetSpriteCustomSize(itemFly.IconName, 2);

			if (itemFly.Equip.Null || itemFly.Equip.Grade == null)
			{
				slot.Grade.Disable();
			}
			else
			{
				slot.Grade.Enable();
				ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight grade = itemFly.Equip.Grade;
				slot.Grade.SetSprite(grade.IconName.Value);
			}

			// Looks up the bag-side item by slot.Item.Index in the place's TotalPackage to read
			// its new flag. The key must be present, or the dictionary indexer throws.
			Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(item.Base.Flyweight.Package.Place.Flyweight);
			Package.Item logicItem = place.TotalPackage.DicItem[(uint)slot.Item.Index];

			slot.NewFlag.SetActive(logicItem.IsNew);
			// The black mark is shown by default and cleared only for an item that can be
			// disassembled and is not sealed. SelectSlot refuses any slot that still has this
			// mark.
			slot.ImpossibleMarkBlack.SetActive(true);
			slot.ImpossibleMarkRed.SetActive(false);

			if (!item.Base.Flyweight.Disassemble.Null && !item.Equip.IsSealed) 
			{
				slot.ImpossibleMarkBlack.SetActive(false);
			}

			// The order matters: SetExpiredInfo runs after SetUpgradeInfo and after the mark
			// set-up above, so it can hide marks those steps showed.
			Common.SetPotentialInfo(slot, item);
			Common.SetUpgradeInfo(slot, item);
			Common.SetAbilityCompareInfo(slot, item);
			Common.SetLabelInfo(slot, item);
			Common.SetExpiredInfo(slot, item);

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			//이미 리스트에 등록된 아이템이라면 선택 마크를 활성화 한다.
			if (field.DisassembleNew.SelectedTree.ContainsKey(item.Base.ItemNo))
			{
				slot.SelectMark.SetActive(true); //선택 마크
				// Points the selected list row at this slot, so that removing the row later clears
				// the mark on the slot that is shown now.
				NGameObject.NControl.NDisassembleNew.ListItem startItem = field.DisassembleNew.SelectedTree[item.Base.ItemNo] as NGameObject.NControl.NDisassembleNew.ListItem;
				startItem.BagSlot = slot;
			}
			else
			{
				slot.SelectMark.SetActive(false);
			}
		}

		// 가상 슬롯 설정
		public void SetVirtualSlot(BagSlot slot, Logic.NFeature.Item item)
		{
			// Clears the slot first, because only the count, icon, select mark and red mark are
			// set here.
			slot.Clear();

			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFly = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			int v= Logic.NFeature.Item.GetStackCount(item);
			string stackString = (v==1 ? string.Empty : v.ToString()) ;

			slot.ItemCount.SetText(stackString);

			slot.ItemIcon.SetSpriteCustomSize(itemFly.IconName, 2);

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
		
			//리스트에 등록된 아이템이라면 선택 마크를 활성화 해야 한다.
			if(field.DisassembleNew.SelectedTree.ContainsKey(item.Base.ItemNo))
			{
				slot.SelectMark.SetActive(true); //선택 마크
				NGameObject.NControl.NDisassembleNew.ListItem startItem = field.DisassembleNew.SelectedTree[item.Base.ItemNo] as NGameObject.NControl.NDisassembleNew.ListItem;
				startItem.BagSlot = slot;
			}

			slot.ImpossibleMarkRed.SetActive(true);
		}

		/// <summary>
		/// Toggles the item in the disassembly list. A slot without SelectMark is added, and a slot
		/// with it is removed. A black impossible mark or a null item makes the tap do nothing.
		/// </summary>
		public void SelectSlot(BagSlot BagSlot, Logic.NFeature.Item item)
		{
			//불가능 표시가 있다면, 체크 할 수 없다.
			if (BagSlot.ImpossibleMarkBlack.activeSelf)
			{
				return;
			}

			if (item == null)
			{
				return;
			}

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (false == BagSlot.SelectMark.activeSelf)
			{
				//리스트에 넣을 아이템 갯수가 20개가 넘어갈 수는 없다.
				if(20<=field.DisassembleNew.Control.List.Count)
				{
					// The list holds at most 20 items, and a tap on a full list only shows a
					// notice.
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Disassemble_Full_List");
					return;
				}

				BagSlot.SelectMark.SetActive(true);

				// The index is the row count before the new row is added, so rows get indexes 0,
				// 1, 2 and so on as they are added.
				int index = field.DisassembleNew.Control.List.Count;
				UIBase.NObject.NList.UIListItem uiListItem = field.DisassembleNew.Control.List.AddFirst(new UIBase.NComponent.NList.ListItem(), true);
				NGameObject.NControl.NDisassembleNew.ListItem startItem = (object)uiListItem as NGameObject.NControl.NDisassembleNew.ListItem;

				startItem.LogicItem = item;
				startItem.index = index;
				startItem.BagSlot = BagSlot;
				startItem.ItemInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NDisassembleNew.Iteminfo();


				Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFly = item.Base.Flyweight;

				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemPair = itemFly.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

				var itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemPair.Language);
				string icon = itemPair.IconName;
				string gradeIcon = itemPair.Equip.Grade.IconName.Value;
				var level = itemFly.Equip.Level;
				// The disassembly cost of the item. It becomes the row's cost and is added to the
				// list total.
				var metho = itemFly.Disassemble.Code.Cost.Value;

				startItem.ItemName.SetText(itemName);
				startItem.Icon.SetSprite(icon);
				startItem.ItemGrade.SetSprite(gradeIcon);
				startItem.Level.SetText(level);

				//핫타임
				if (Logic.Static.HotTime.ValueTree.ContainsKey(Logic.HotTimeType.Type.Etc_Percent_Discount_Disassemble_Cost))
				{
					Logic.HotTime.Stock stock = Logic.Static.HotTime.ValueTree[Logic.HotTimeType.Type.Etc_Percent_Discount_Disassemble_Cost];

					startItem.HotTimeTag.SetActive(true);
					startItem.OriginMetho = metho;

					// While the discount hot time is active, the cost drops by the stock
					// percentage. The original cost is shown in gray strike tags, followed by the
					// discounted cost.
					Swift.Infra.Basis.Percent percent = new Swift.Infra.Basis.Percent(stock.value);
					startItem.HottimeMetho = metho - metho * percent;

					startItem.Metho.SetText("[777777][s]" + startItem.OriginMetho + "[/s][-] " + startItem.HottimeMetho);

					// CurrentMetho stores the exact amount added to TotalMetho, so removing the
					// row later takes away the same amount even if the hot time has ended.
					startItem.CurrentMetho = startItem.HottimeMetho;
					metho = startItem.HottimeMetho;
				}
				else
				{
					startItem.OriginMetho = metho;
					startItem.CurrentMetho = startItem.OriginMetho;

					startItem.Metho.SetText(startItem.OriginMetho);
				}

				field.DisassembleNew.Control.ItemCount.SetText(field.DisassembleNew.Control.List.Count);

				// TotalMetho is a running sum of the rows' CurrentMetho values. This add and the
				// subtraction on removal keep it in step.
				field.DisassembleNew.Control.TotalMetho += metho;
				field.DisassembleNew.Control.Metho.SetText(field.DisassembleNew.Control.TotalMetho);

				// 리스트가 비었다는 텍스트 삭제
				if (field.DisassembleNew.Control.EmptyMessage.activeSelf)
				{
					field.DisassembleNew.Control.EmptyMessage.SetActive(false);
				}

				// 재련 버튼 활성화
				if (field.DisassembleNew.Control.DisassembleButton.Basic.activeSelf)
				{
					// Swaps the disassemble button from its basic state to its active state once
					// the list has at least one row.
					field.DisassembleNew.Control.DisassembleButton.Basic.SetActive(false);
					field.DisassembleNew.Control.DisassembleButton.Active.SetActive(true);
				}

				// Keyed by ItemNo. SetSlot and SetVirtualSlot read this key to restore the select
				// mark and to rebind the row's BagSlot.
				field.DisassembleNew.SelectedTree.Add(item.Base.ItemNo, startItem);

				//리스트 정렬
				field.DisassembleNew.Control.List.ResetPosition();
				// Rows are repositioned and sorted after each add, so the row order on screen need
				// not match the order of the index values.
				field.DisassembleNew.Control.List.Sort();
			}
			else
			{
				//리스트에서 BagSlot과 연관된 UIListItem을 찾는다
				NGameObject.NControl.NDisassembleNew.ListItem listItem = null;
				// Finds the row whose LogicItem is the tapped item. A missing row is logged and
				// the method returns without changing anything.
				for (int i = 0; i < field.DisassembleNew.Control.List.ListItem.Count; ++i)
				{
					UIBase.NComponent.NList.ListItem uiListItem = field.DisassembleNew.Control.List.ListItem[i];
					NGameObject.NControl.NDisassembleNew.ListItem testListItem = (object)uiListItem.Item as NGameObject.NControl.NDisassembleNew.ListItem;
					if (testListItem.LogicItem == item)
					{
						listItem = testListItem;
						break;
					}
				}

				if (null == listItem)
				{
					UnityEngine.Debug.LogError("Can not found Logic.NFeature.Item in List : ");
					return;
				}

				//UIListItem 오브젝트 제거 하기 위해 타깃 검색
				UIBase.NComponent.NList.ListItem targetItem = null;
				// Finds the list wrapper that holds that row, because the wrapper is what must be
				// removed from ListItem.
				foreach (UIBase.NComponent.NList.ListItem innerItem in field.DisassembleNew.Control.List.ListItem)
				{
					NGameObject.NControl.NDisassembleNew.ListItem tempItem = (object)innerItem.Item as NGameObject.NControl.NDisassembleNew.ListItem;
					if (tempItem.LogicItem == listItem.LogicItem)
					{
						targetItem = innerItem;
						break;
					}
				}

				if (targetItem == null)
				{
					UnityEngine.Debug.LogError("Can not found Logic.NFeature.Item in List : ");
					return;
				}

				// Subtracts the row's stored cost from the total before the row is destroyed.
				field.DisassembleNew.Control.TotalMetho -= listItem.CurrentMetho;
				field.DisassembleNew.Control.Metho.SetText(field.DisassembleNew.Control.TotalMetho);

				BagSlot.SelectMark.SetActive(false);

				// 리스트에서 등록 해제
				field.DisassembleNew.SelectedTree.Remove(item.Base.ItemNo);
				listItem.BagSlot = null;

				// Destroys the row's GameObject and then removes its wrapper from the list. Both
				// steps are needed so that the scene and the list agree.
				UnityEngine.Object.Destroy(((UnityEngine.Component)targetItem.Item).gameObject);
				field.DisassembleNew.Control.List.ListItem.Remove(targetItem);
				field.DisassembleNew.Control.List.Sort();

				field.DisassembleNew.Control.ItemCount.SetText(field.DisassembleNew.Control.List.Count);

				//리스트 정렬
				field.DisassembleNew.Control.List.ResetPosition();
				field.DisassembleNew.Control.List.Sort();

				// 리스트가 텅 비었나 확인
				if (field.DisassembleNew.Control.List.Count == 0)
				{
					// When the last row is gone, the empty message is shown again and the button
					// goes back to its basic state.
					field.DisassembleNew.Control.EmptyMessage.SetActive(true);

					field.DisassembleNew.Control.DisassembleButton.Basic.SetActive(true);
					field.DisassembleNew.Control.DisassembleButton.Active.SetActive(false);
				}

				// 인덱스 다시 정렬
				for (int i = 0; i < field.DisassembleNew.Control.List.ListItem.Count; ++i)
				{
					// Renumbers the remaining rows from 0. After removing index 1 from rows 0, 1
					// and 2, the rows that stay hold 0 and 1.
					UIBase.NComponent.NList.ListItem uiListItem = field.DisassembleNew.Control.List.ListItem[i];
					NGameObject.NControl.NDisassembleNew.ListItem testListItem = (object)uiListItem.Item as NGameObject.NControl.NDisassembleNew.ListItem;
					testListItem.index = i;
				}

			}

		} // method end

		/// <summary>
		/// Clears the new flag for the package of the selected tab code and hides NewMark on the
		/// tab object chosen by the tab argument.
		/// </summary>
		public void SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab tab)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			string code = field.Bag.SelectedBagTabCode;
			Logic.NTable.NFlyweight.NItem.Package.Flyweight flyweight = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchCode(code);
			ushort index = flyweight.Index.Value;

			NGameProcess.NStatic.Bag.DisableNewFlag(index);

			// The tab enum value is used directly as the index into arrObj.
			NGameObject.NControl.NTransactionSet.NBag.Tab toDelTab = field.Bag.Control.bag.Tab.arrObj[(int)tab].GetComponent<NGameObject.NControl.NTransactionSet.NBag.Tab>();
			toDelTab.NewMark.SetActive(false);
		}

		#endregion IBag member functions
	}
}
