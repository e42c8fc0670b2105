/*
 * Builds and refreshes the buy list of the event-coin item shop UI. NewOpen stores the shop list
 * flyweight and starts loading the shop UI with LoadCompleteShop as its callback. LoadCompleteShop
 * then loads the bag with LoadCompleteBag as its callback. LoadCompleteBag attaches the bag under
 * the shop, wires the bag buttons, copies the shop list onto the ItemShop control, sets up the
 * tabs and fills the list through openShop and openBuyShop. RefreshEventShop later updates
 * sold-out marks and any open info popup without rebuilding rows.
 */
namespace NGameProcess.NField.NFunction.NTransactionSet.NItemShop
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	
	using UIBase.NObject.NList;
	
	using NGameObject.NObject.NField;
	using NGameObject.NObject.NField.NControl;
	
	using static Logic.Static;
	
	public class EventCoinShop
	{
		/// <summary>
		/// Scale passed to SetSpriteCustomSize for the per-coin price icons on EventCoin rows; the
		/// main item icon uses 2 instead.
		/// </summary>
		public const float EventItemIConScale = 1.3f;
		
		/// <summary>
		/// Clears the buy list and adds one row per MethoItemTree entry of the client shop table
		/// stored on the ItemShop control. It does not look at the current tab, so every tab shows
		/// the same rows.
		/// </summary>
		private static void openBuyShop()
		{
			NGameObject.NControl.NTransactionSet.ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.EventCoinShop.ItemShop;
			Logic.NTable.NFlyweight.NShop.ShopList.Flyweight top = itemShop.ShopListFlyweight;
			// Shop expiration index, passed unchanged into every row's info-button handlers.
			int expiredDate = top.Expiration.Index.Value;
			
			UIScrollView moveItemScroll = itemShop.PageBuy.BuyItemList.GetComponentInChildren<UIScrollView>();
			//퇴장 시에 다시 잡을 수 있도록 삭제
			moveItemScroll.DisableSpring();			
			// Existing rows are removed first so that repeated calls (tab change, ReflashTab) do
			// not stack duplicate rows.
			itemShop.PageBuy.BuyItemList.RemoveAll();
				
			// Read once and compared against each item's required level to pick the red or yellow
			// text color.
			int playerLevel = Entity.User.Property.Player.Level.Level.Index.Value;
			
			// The pair must be the client-side flyweight; otherwise the `as` cast yields null and
			// the foreach below throws.
			ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight clientShop = top.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;
			
			// The dictionary key becomes the row Index (cast to ushort), and RefreshEventShop
			// later uses that same key as the row position.
			foreach (KeyValuePair<int, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item> item in clientShop.MethoItemTree)
			{
				ushort itemIndex = (ushort) item.Key;
				Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item itemData = item.Value;
								
				
				UIListItem listItem = itemShop.PageBuy.BuyItemList.Add( new UIBase.NComponent.NList.ListItem(), false );
				NGameObject.NControl.NTransactionSet.NItemShop.Item shopItem = (NGameObject.NControl.NTransactionSet.NItemShop.Item)listItem;
				
				shopItem.Index = itemIndex;
				shopItem.StackCount = itemData.StackCount.Value;
				
				// EventCoin rows hide the normal price icons and price label, then fill one coin
				// icon and amount slot per CoinItems entry, in order. CoinIcons and CoinPrices
				// must have at least as many slots as there are coin items.
				if(string.Equals(itemData.BuyType.Text, "EventCoin"))
				{
					shopItem.PriceIcon.gameObject.SetActive(false);
					shopItem.PriceIconMureung.gameObject.SetActive(false);
					shopItem.PriceIcon.enabled = false;
					
					shopItem.Price.Disable();
					
					int i = 0;
					foreach (var eventCoinItems in itemData.CoinItems)
					{
						ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight shopData = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)eventCoinItems.Code.pair;
						shopItem.CoinIcons[i].gameObject.SetActive(true);
						shopItem.CoinIcons[i].SetSpriteCustomSize(shopData.IconName, EventCoinShop.EventItemIConScale);
						string pactText = Common.FormatMoneyType((ulong)eventCoinItems.Count.Value);
						shopItem.CoinPrices[i].gameObject.SetActive(true);
						shopItem.CoinPrices[i].SetText(pactText);
						i++;
					}
				}
				
				// Rows with no ItemCode stay in the list with only index, stack count and any coin
				// prices set; name, icon, level, handlers, abilities and count limit are all
				// skipped.
				if (null == itemData.ItemCode)
				{
					continue;
				}
				
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyWeight = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)itemData.ItemCode.pair;
				string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyWeight.Language);
				
				// The item icon uses a fixed scale of 2, larger than the 1.3 used for coin icons.
				shopItem.ItemIcon.SetSpriteCustomSize(itemFlyWeight.IconName, 2);
								
				// Only the first matching category counts, in the order Equip, Potion, Warp,
				// Return; only equipment shows a grade sprite. For example, an equip of level 30
				// seen by a level-25 player shows both label and number in red.
				if (false == itemFlyWeight.Equip.Null)
				{
					// 등급 처리
					if (null != itemFlyWeight.Equip.Grade)
					{
						shopItem.ItemGrade.Enable();
						
						ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight equipGrade = itemFlyWeight.Equip.Grade;
						shopItem.ItemGrade.SetSprite(equipGrade.IconName.Value, false);
						
					}
					else
					{
						shopItem.ItemGrade.Disable();
					}
										
					int useLevel = itemFlyWeight.Equip.Level;
					string equipStr = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemShop_EquipLevel");
					string levelStr = useLevel.ToString();
					
					// NGUI color tags: red when the player is below the requirement, otherwise
					// yellow. A requirement equal to the player level counts as met.
					if (playerLevel < useLevel)
					{
						equipStr = string.Format("[FF0000]{0}", equipStr);
						levelStr = string.Format("[FF0000]{0}", levelStr);
					}
					else
					{
						equipStr = string.Format("[FFCC00]{0}", equipStr);
						levelStr = string.Format("[FFCC00]{0}", levelStr);
					}
					
					shopItem.LevelLavel.SetText(equipStr, false);
					shopItem.Level.SetText(levelStr, false);
				}
				else if (false == itemFlyWeight.Logic.Potion.Null)
				{
					int useLevel = itemFlyWeight.Logic.Potion.Level;
					string usedStr = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemShop_UseLevel");
					string levelStr = useLevel.ToString();
					
					if (playerLevel < useLevel)
					{
						usedStr = string.Format("[FF0000]{0}", usedStr);
						levelStr = string.Format("[FF0000]{0}", levelStr);
					}
					else
					{
						usedStr = string.Format("[FFCC00]{0}", usedStr);
						levelStr = string.Format("[FFCC00]{0}", levelStr);
					}
					
					shopItem.LevelLavel.SetText(usedStr, false);
					shopItem.Level.SetText(levelStr, false);
				}
				else if (false == itemFlyWeight.Logic.Warp.Null)
				{
					int useLevel = itemFlyWeight.Logic.Warp.Level;
					string usedStr = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemShop_UseLevel");
					string levelStr = useLevel.ToString();
					
					if (playerLevel < useLevel)
					{
						usedStr = string.Format("[FF0000]{0}", usedStr);
						levelStr = string.Format("[FF0000]{0}", levelStr);
					}
					else
					{
						usedStr = string.Format("[FFCC00]{0}", usedStr);
						levelStr = string.Format("[FFCC00]{0}", levelStr);
					}
					
					shopItem.LevelLavel.SetText(usedStr, false);
					shopItem.Level.SetText(levelStr, false);
				}
				else if (false == itemFlyWeight.Logic.Return.Null)
				{
					int useLevel = itemFlyWeight.Logic.Return.Level;
					string usedStr = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemShop_UseLevel");
					string levelStr = useLevel.ToString();
					
					if (playerLevel < useLevel)
					{
						usedStr = string.Format("[FF0000]{0}", usedStr);
						levelStr = string.Format("[FF0000]{0}", levelStr);
					}
					else
					{
						usedStr = string.Format("[FFCC00]{0}", usedStr);
						levelStr = string.Format("[FFCC00]{0}", levelStr);
					}
					
					shopItem.LevelLavel.SetText(usedStr, false);
					shopItem.Level.SetText(levelStr, false);
				}
				else
				{
					// Items in none of the four categories hide the grade and both level labels.
					shopItem.ItemGrade.Disable();
					shopItem.LevelLavel.gameObject.SetActive(false);
					shopItem.Level.gameObject.SetActive(false);
				}
				
				// The count label is shown only for stacks larger than one: StackCount 5 shows
				// "5", while 1 or 0 shows blank.
				if (1 < shopItem.StackCount)
				{
					shopItem.ItemStackCount.SetText(shopItem.StackCount.ToString(), false);
				}
				else
				{
					shopItem.ItemStackCount.SetText(string.Empty, false);
				}
				
				shopItem.SetName(itemName);
				
				// The price label is set even on EventCoin rows, whose Price was disabled above,
				// so it stays hidden there.
				shopItem.OriginMetho = itemData.Price.Value;
				string pact = Common.FormatMoneyType((ulong)itemData.Price.Value);
				shopItem.Price.SetText(pact, false);
				
				// Both info buttons get separate handler instances built from the same arguments,
				// so either button opens the same item info.
				shopItem.BtnItemInfo.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetEventCoinShop.ItemInfo( 
					itemData.ItemCode,
					itemData.Price.Value,
					expiredDate,
					shopItem.Index,
					0,
					shopItem.StackCount,
					itemData);
				
				shopItem.Btn_Info.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetEventCoinShop.ItemInfo( 
					itemData.ItemCode,
					itemData.Price.Value,
					expiredDate,
					shopItem.Index,
					0,
					shopItem.StackCount,
					itemData);
				
				string btnText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_ItemShop_Item_BtnInfoBuy");
				shopItem.BtnText.SetText(btnText, false);
				
				CompareAbility.AbilityObject abilityObj = new CompareAbility.AbilityObject();
				// The out call replaces the object created on the line above.
				CompareAbility.SetAbilityCompareInfo( out abilityObj, itemData.ItemCode, null );
				
				// 아이템 정보 표시.
				// 능력치
				if (false == itemData.ItemCode.Equip.Null)
				{
					// Ability comparison is shown only for equipment the player's job set includes
					// and whose gender is unset or matches the player's.
					Logic.NTable.NFlyweight.NCharacter.Class.BinaryFlyweight myClass = Entity.User.Property.Player.Job.Class;
					bool myClassResult = itemData.ItemCode.Equip.JobSet.IsInclude(Entity.User.Property.Player.Job, itemData.ItemCode);
					
					Logic.NTable.NFlyweight.NStatic.Gender.Flyweight equipGender = itemData.ItemCode.Equip.GenderRef;
					Logic.NTable.NFlyweight.NStatic.Gender.Flyweight myGender = Entity.User.Property.Player.Gender;
					bool myGenderResult = (null == equipGender || equipGender.Equals(myGender));
							
					if (myClassResult && myGenderResult)
					{					
						// The first ability fills both the single slot and double slot 0. From the
						// second ability on, the single slot is hidden and the double panel is
						// shown, so two abilities end up in double slots 0 and 1.
						// AbilityDoubleIconList needs a slot for each ability.
						int count = 0;
						foreach (CompareAbility.AbilityObject.AblilityData abilityData in abilityObj.AbilityList)
						{
							if (0 == count)
							{
								shopItem.AbilitySingle.Enable();
								shopItem.AbilitySingleIcon.SetSprite(abilityData.iconName);
								shopItem.AbilitySingle.SetColor(abilityData.fontColor);
								shopItem.AbilitySingle.SetText(abilityData.Value);
							}
							else
							{
								shopItem.AbilitySingle.Disable();
								shopItem.AbilityDouble.gameObject.SetActive(true);
							}
							
							shopItem.AbilityDoubleIconList[count].SetSprite(abilityData.iconName);
							shopItem.AbilityDoubleTextList[count].SetColor(abilityData.fontColor);
							shopItem.AbilityDoubleTextList[count].SetText(abilityData.Value);
							
							++count;
						}
					}
				}
				
				// Any count-limited item shows its timer. The row is marked sold out once the
				// current count reaches the limit: with a limit of 3, a count of 3 or more sets
				// SoldOut.
				if (false == itemData.EventCountLimit.Null)
				{
					// 보이게 
					shopItem.Timer.gameObject.SetActive(true);
					
					int currentCount = NGameProcess.NStatic.NFunction.EventCountLimit.GetCount(itemData.EventCountLimit.Code.Flyweight);
					if (itemData.EventCountLimit.Count.Value <= currentCount)
					{
						shopItem.SoldOut.gameObject.SetActive(true);
					}
				}
				
			}
			
			// Position reset and sort run once, after all rows are added.
			itemShop.PageBuy.BuyItemList.ResetPosition();
			itemShop.PageBuy.BuyItemList.Sort();
		}
		
		/// <summary>
		/// Rebuilds the buy list from the ShopItemTree entry keyed by the tab's integer value. If
		/// there is no entry for the tab, it returns before clearing, so the old rows remain.
		/// Unlike openBuyShop, it uses the regular item-shop info handler and has no coin-price or
		/// count-limit handling.
		/// </summary>
		public static void ChangeBuyTab(NGameObject.NControl.NTransactionSet.ItemShop.ETab eTab)
		{
			NGameObject.NControl.NTransactionSet.ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.EventCoinShop.Control.ItemShop;
			
			int index = (int)eTab;
			
			ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight clientShop = itemShop.ShopListFlyweight.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;
			
			ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight.SellItemData data = null;

			// A missing key leaves data null and ends the call here.
			if (false == clientShop.ShopItemTree.TryGetValue(index, out data))
			{
				return;
			}
			
			UIScrollView moveItemScroll = itemShop.PageBuy.BuyItemList.GetComponentInChildren<UIScrollView>();
			//퇴장 시에 다시 잡을 수 있도록 삭제
			moveItemScroll.DisableSpring();			
			itemShop.PageBuy.BuyItemList.RemoveAll();
			
			int playerLevel = Entity.User.Property.Player.Level.Level.Index.Value;
			
			foreach (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight.SellItem sellItem in data.SellItemList)
			{
				
				// There is no null check on ItemCode here, so each sell item must reference an
				// item.
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyWeight = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)sellItem.itemData.ItemCode.pair;
				
				UIListItem listItem = itemShop.PageBuy.BuyItemList.Add( new UIBase.NComponent.NList.ListItem(), false );
				NGameObject.NControl.NTransactionSet.NItemShop.Item shopItem = (NGameObject.NControl.NTransactionSet.NItemShop.Item)listItem;
				
				shopItem.Index = (ushort)sellItem.Index;
				shopItem.StackCount = sellItem.itemData.StackCount.Value;
				
				string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyWeight.Language);
				shopItem.SetName(itemName);
				
				shopItem.ItemIcon.SetSpriteCustomSize(itemFlyWeight.IconName, 2);
				
				bool useLevelBoolean = false;
				string useLevelStr = string.Empty;
				int useLevel = 0;
				
				// Grade and level widgets are hidden up front, then shown again only for the four
				// categories below. This keeps reused widget state from a previous tab from
				// leaking into the row.
				shopItem.ItemGrade.Disable();
				shopItem.LevelLavel.gameObject.SetActive(false);
				shopItem.Level.gameObject.SetActive(false);
				
				if (false == itemFlyWeight.Equip.Null)
				{
					if (null != itemFlyWeight.Equip.Grade)
					{
						shopItem.ItemGrade.Enable();
						
						ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight equipGrade = itemFlyWeight.Equip.Grade;
						shopItem.ItemGrade.SetSprite(equipGrade.IconName.Value, false);
					}
					
					// The branches only record the language key and the level; one shared block
					// below formats both in red or yellow.
					useLevelBoolean = true;
					useLevelStr = "ItemShop_EquipLevel";
					useLevel = itemFlyWeight.Equip.Level;
				}
				else if (false == itemFlyWeight.Logic.Potion.Null)
				{
					useLevelBoolean = true;
					useLevelStr = "ItemShop_UseLevel";
					useLevel = itemFlyWeight.Logic.Potion.Level;
				}
				else if (false == itemFlyWeight.Logic.Warp.Null)
				{
					useLevelBoolean = true;
					useLevelStr = "ItemShop_UseLevel";					
					useLevel = itemFlyWeight.Logic.Warp.Level;
				}
				else if (false == itemFlyWeight.Logic.Return.Null)
				{
					useLevelBoolean = true;
					useLevelStr = "ItemShop_UseLevel";
					useLevel = itemFlyWeight.Logic.Return.Level;
				}
				
				if (useLevelBoolean)
				{
					shopItem.LevelLavel.gameObject.SetActive(true);
					shopItem.Level.gameObject.SetActive(true);
					
					string levelString = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(useLevelStr);
					string levelNumberString = useLevel.ToString();
					
					if (playerLevel < useLevel)
					{
						levelString = string.Format("[FF0000]{0}", levelString);
						levelNumberString = string.Format("[FF0000]{0}", levelNumberString);
					}
					else
					{
						levelString = string.Format("[FFCC00]{0}", levelString);
						levelNumberString = string.Format("[FFCC00]{0}", levelNumberString);
					}
					
					shopItem.LevelLavel.SetText(levelString, false);
					shopItem.Level.SetText(levelNumberString, false);
				}
				
				// The label is blanked first and overwritten only when more than one item is in
				// the stack.
				shopItem.ItemStackCount.SetText(string.Empty, false);
				if (1 < shopItem.StackCount)
				{
					shopItem.ItemStackCount.SetText(shopItem.StackCount.ToString(), false);
				}
				
				shopItem.OriginMetho = sellItem.itemData.Price.Value;
				string pact = Common.FormatMoneyType((ulong)sellItem.itemData.Price.Value);
				shopItem.Price.SetText(pact, false);
				
				// Expiration comes from the client shop table here, rather than from the ItemShop
				// control's flyweight as in openBuyShop.
				shopItem.BtnItemInfo.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.ItemInfo( 
					sellItem.itemData.ItemCode,
					sellItem.itemData.Price.Value,
					clientShop.Expiration.Index.Value,
					shopItem.Index,
					0,
					shopItem.StackCount,
					sellItem.itemData);
				
				shopItem.Btn_Info.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.ItemInfo( 
					sellItem.itemData.ItemCode,
					sellItem.itemData.Price.Value,
					clientShop.Expiration.Index.Value,
					shopItem.Index,
					0,
					shopItem.StackCount,
					sellItem.itemData);
				
				string btnText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_ItemShop_Item_BtnInfoBuy");
				shopItem.BtnText.SetText(btnText, false);
				
				CompareAbility.AbilityObject abilityObj = new CompareAbility.AbilityObject();
				CompareAbility.SetAbilityCompareInfo( out abilityObj, sellItem.itemData.ItemCode, null );
				
				// 아이템 정보 표시.
				// 능력치
				if (false == sellItem.itemData.ItemCode.Equip.Null)
				{
					Logic.NTable.NFlyweight.NCharacter.Class.BinaryFlyweight myClass = Entity.User.Property.Player.Job.Class;
					bool myClassResult = sellItem.itemData.ItemCode.Equip.JobSet.IsInclude(Entity.User.Property.Player.Job, sellItem.itemData.ItemCode);
					
					Logic.NTable.NFlyweight.NStatic.Gender.Flyweight equipGender = sellItem.itemData.ItemCode.Equip.GenderRef;
					Logic.NTable.NFlyweight.NStatic.Gender.Flyweight myGender = Entity.User.Property.Player.Gender;
					bool myGenderResult = (null == equipGender || equipGender.Equals(myGender));
					
					if (myClassResult && myGenderResult)
					{
						int count = 0;
						foreach (CompareAbility.AbilityObject.AblilityData abilityData in abilityObj.AbilityList)
						{
							if (0 == count)
							{
								shopItem.AbilitySingle.Enable();
								shopItem.AbilitySingleIcon.SetSprite(abilityData.iconName);
								shopItem.AbilitySingle.SetColor(abilityData.fontColor);
								shopItem.AbilitySingle.SetText(abilityData.Value);
							}
							else
							{
								shopItem.AbilitySingle.Disable();
								shopItem.AbilityDouble.gameObject.SetActive(true);
							}
							
							shopItem.AbilityDoubleIconList[count].SetSprite(abilityData.iconName);
							shopItem.AbilityDoubleTextList[count].SetColor(abilityData.fontColor);
							shopItem.AbilityDoubleTextList[count].SetText(abilityData.Value);
							
							++count;
						}
					}
				}
			}
					
			// As in openBuyShop, position reset and sort happen after the whole list is built.
			itemShop.PageBuy.BuyItemList.ResetPosition();
			itemShop.PageBuy.BuyItemList.Sort();
			
		}
				
		private static void openSellShop()
		{
			
		}
		
		/// <summary>
		/// Sets the control's tab state first, then rebuilds the list. The list content is the same
		/// for every eTab because openBuyShop ignores the tab.
		/// </summary>
		private static void openShop(NGameObject.NControl.NTransactionSet.ItemShop.ETab eTab)
		{
			NGameObject.NControl.NTransactionSet.ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.EventCoinShop.ItemShop;
			itemShop.SetTab(eTab);
			openBuyShop();
		}
		
		/// <summary>
		/// Callback after the shop UI loads. It asserts that the loaded control is the one stored
		/// on the field, then chains the bag load, which continues in LoadCompleteBag.
		/// </summary>
		public static void LoadCompleteShop(NGameObject.NObject.NField.NControl.EventCoinShop objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			Swift.Infra.Trace.Assert(objectControl == field.EventCoinShop);
			
			// 가방도 로딩한다.
			field.Bag = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Bag>.Load(LoadCompleteBag);
		}
		
		/// <summary>
		/// Second stage of opening. By the time this runs, NewOpen has stored shopListFly on
		/// field.EventCoinShop, so it can be copied to the ItemShop control here.
		/// </summary>
		public static void LoadCompleteBag(NGameObject.NObject.NField.NControl.Bag objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
										
			Swift.Infra.Trace.Assert(objectControl == field.Bag);								 
			
			GameObject loadObject = objectControl.Resource.Value;
						
			// The bag object is parented under the shop's transform so that it is shown as part of
			// the shop UI.
			loadObject.transform.parent = field.EventCoinShop.Control.transform;
			
			field.EventCoinShop.GetControl().Enable(true);
			
			// 버튼들에 연결. 
			field.Bag.Control.bag.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Close();			
			field.Bag.Control.bag.ExpandButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.Expand();			
			field.Bag.Control.bag.Tab.Link(new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.SelectBagTab());
			field.Bag.Control.bag.GoldLeafInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowGoldLeafInfo();
			field.Bag.Control.bag.MethoInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowMethoInfo();
			field.Bag.Control.bag.BuyMethoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.BuyMetho();
			field.Bag.Control.bag.CashInfoButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetBag.ShowCashInfo();			 
			
			field.Bag.Control.Enable(true);
			
			// Bag.Expand 버튼 상태 초기화
			field.Bag.Control.bag.ExpandButton.SetState(null != Entity.User.Bag.Flyweight.Next, true);
						
			ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopListFly = field.EventCoinShop.shopListFly.pair as ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight;
			
			// Bag Open
			NTransactionSet.Bag.Open( NGameObject.NObject.NField.NControl.NTransactionSet.Bag.EType.EventCoinShop );
			
	        // 전역 변수 설정 
            NGameObject.NControl.NTransactionSet.ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.EventCoinShop.ItemShop;
            // This must run before setTabName and openShop, because both read
            // ItemShop.ShopListFlyweight.
            itemShop.ShopListFlyweight = field.EventCoinShop.shopListFly;
                    		
	        // 탭 이름 초기화            
	        setTabName();
            
	        // 탭 진입 처리
	        openShop( NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_0 );
		}
		
		/// <summary>
		/// Deactivates tabs 0 to 2, reactivates tab 0 with the localized buy title, and keeps tab 3
		/// inactive. As a result, only the single buy tab is visible.
		/// </summary>
		private static void setTabName()
		{
			NGameObject.NControl.NTransactionSet.ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.EventCoinShop.ItemShop;
			
			Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopListFly = itemShop.ShopListFlyweight;
			
			ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopData = (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight)shopListFly.pair;
			
			// 일단 다 비활성화 하고...
			for (int i=0; i<=2; i++)
			{
				itemShop.SetActiveTab(i, false);
			}
			
			// 활성화
			int buyTabIndex = 0;
			itemShop.SetActiveTab(buyTabIndex, true);
			string tabTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("ItemShop_BtnBuy");
			itemShop.SetTabName(true, buyTabIndex, tabTitle);
			
			int sellTabIndex = 3;
			itemShop.SetActiveTab(sellTabIndex, false);
		}
		
		/// <summary>
		/// Opens the shop only if none exists on the field. A second call while a shop is loaded or
		/// open returns without changing the stored list.
		/// </summary>
		public static void  NewOpen(Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopListFly)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			if (null != field.EventCoinShop)
			{
				return;
			}
						
			field.EventCoinShop = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EventCoinShop>.Load(LoadCompleteShop);
			
			// Assigned on the object returned by Load; LoadCompleteBag reads it from there.
			field.EventCoinShop.shopListFly = shopListFly;
		}
		
		/// <summary>
		/// Same path as the initial open: set the tab, then rebuild the whole list.
		/// </summary>
		public static void ChangeTab(NGameObject.NControl.NTransactionSet.ItemShop.ETab eTab)
		{
			openShop( eTab );
		}
		
		/// <summary>
		/// Rebuilds every row from scratch, so all row state, including sold-out marks, is
		/// recomputed.
		/// </summary>
		public static void ReflashTab()
		{
			openBuyShop();
		}
		
		/// <summary>
		/// Updates only count-limit state on existing rows, without rebuilding them. It only ever
		/// turns SoldOut on and never hides it.
		/// </summary>
		public static void RefreshEventShop()
		{
			ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight shopData = (ClientLogic.Table.NFlyweight.NShop.ShopList.Flyweight)NGameObject.NObject.Static.Instance.Field.EventCoinShop.shopListFly.pair;
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			foreach (KeyValuePair<int, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item> kvPair in shopData.MethoItemTree)
			{
				ushort index = (ushort) kvPair.Key;
				Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item itemData = kvPair.Value;
				
				// The MethoItemTree key is used directly as the row position, so key 4 reads
				// ListItem[4]; this relies on rows sitting at positions equal to their keys.
				UIBase.NComponent.NList.ListItem listItem = field.EventCoinShop.Control.ItemShop.PageBuy.BuyItemList.ListItem[(int)index];
				NGameObject.NControl.NTransactionSet.NItemShop.Item shopItem = (NGameObject.NControl.NTransactionSet.NItemShop.Item)listItem.Item;

				if (false == itemData.EventCountLimit.Null)
				{
					int currentCount = NGameProcess.NStatic.NFunction.EventCountLimit.GetCount(itemData.EventCountLimit.Code.Flyweight);
					if (itemData.EventCountLimit.Count.Value <= currentCount)
					{
						shopItem.SoldOut.gameObject.SetActive(true);
					}
					
					// When an item info popup is open, it is updated with this item's limit data,
					// once for each count-limited item.
					if (null != field.ItemInfoPopup)
					{
						NGameProcess.NField.NFunction.NUI.ItemInfoPopup.UpdateEventCoinShopCountLimit( field.ItemInfoPopup.infoData.FocusItemFlyweight, itemData );
					}
				}
			}
		}
	}
}
