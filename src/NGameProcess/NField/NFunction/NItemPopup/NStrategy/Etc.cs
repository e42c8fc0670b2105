/*
 * Handles miscellaneous items whose popup depends on which item features are set. GetPopupType and
 * GetBtnUseHandle both inspect the flags and the non-null sub-records of the item flyweight.
 * Usable features make the popup Consumable, and the use button follows the first matching feature
 * in a fixed order. GetDescription fetches the item's language message and lets three helpers
 * (RandomMoney, DirectUpgrade, then Inocent) try to format it with feature values. If none of them
 * applies, the plain message is returned. No required level is reported.
 */
using System;
using NGameObject;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;
using UnityEngine;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	public class Etc: IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
#region Constructor
		public Etc()
		{
		}
#endregion


#region IStrategy implement
		public string Type
		{
			get
			{
				return "Etc";
			}
		}
		
		
		public PopupType GetPopupType(Info info)
		{
			// Any one of these features makes the item usable; RandomMoney counts only when its
			// Use flag is also set.
			if (
			    // 사용 가능한 항목만 표시
			    info.ItemFlyweight.AddBagSlot ||
			    info.ItemFlyweight.AddCharSlot ||
			    info.ItemFlyweight.AddStorageSlot ||
			    info.ItemFlyweight.ClearDebuff ||
			    info.ItemFlyweight.ClearSkillPoint ||
			    info.ItemFlyweight.BeautyCoupon.Null == false ||
			    info.ItemFlyweight.DirectUpgrade.Null == false ||
			    info.ItemFlyweight.GrowthPotion.Null == false ||
			    info.ItemFlyweight.Inocent.Null == false ||
			    info.ItemFlyweight.MasterPieceItem.Null == false ||
			    info.ItemFlyweight.NamePlate.Null == false ||
			    info.ItemFlyweight.NicknameChange.Null == false ||
			    info.ItemFlyweight.PetPeriodExtension.Null == false ||
			    info.ItemFlyweight.PotentialScroll.Null == false ||
			    info.ItemFlyweight.PotentialStamp.Null == false ||
			    info.ItemFlyweight.RandomBox.Null == false ||
			    (info.ItemFlyweight.RandomMoney.Null == false && info.ItemFlyweight.RandomMoney.Use) ||
			    info.ItemFlyweight.StepUpgrade.Null == false
			   )
			{
				//소모형 기간제는 etc형태로 표시
				if(info.ItemFeature != null)
				{
					// Only the return belongs to this if. A usable item with a finite, expired
					// period shows as Etc. A missing ItemFeature, an infinite period or an
					// unexpired one falls through to Consumable.
					if(!info.ItemFeature.Period.IsInfinite && info.ItemFeature.Period.IsExpire)
					return PopupType.Etc;
				}
				return PopupType.Consumable;
			}
			else if(info.ItemFlyweight.Jewel.Null == false)
			{
				// A jewel is Consumable only while the field's suit and its control both exist and
				// the suit tab has index 3 selected; otherwise control leaves this branch and
				// reaches the Etc return below.
				NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
				if(field.Suit != null && field.Suit.Control != null && field.Suit.Control.suit.Tab.SelectIndex == 3)
				{
					return PopupType.Consumable;
				}
			}
			else if(info.ItemFlyweight.JewelPageExpansion.Null == false)
			{
				// This is reached only when the usable list and the Jewel record both fail, so a
				// jewel that also has a page-expansion record never gets here.
				return PopupType.Consumable;
			}

			// Items with none of the above features, and jewels outside that tab, fall back to
			// Etc.
			return PopupType.Etc;
		}
		
		
		public BtnUseHandleType GetBtnUseHandle(Info info)
		{
			// The checks run in this order and the first match wins, so an item with both
			// AddBagSlot and RandomBox gets Etc_AddBagSlot. The order differs from GetPopupType's
			// list, and JewelPageExpansion gets a button here although that list leaves it out.
			if (info.ItemFlyweight.AddBagSlot)
			{
				return BtnUseHandleType.Etc_AddBagSlot;
			}
			
			if (info.ItemFlyweight.AddCharSlot)
			{
				return BtnUseHandleType.Etc_AddCharSlot;
			}
			
			if (info.ItemFlyweight.AddStorageSlot)
			{
				return BtnUseHandleType.Etc_AddStorageSlot;
			}
			
			if (!info.ItemFlyweight.BeautyCoupon.Null)
			{
				return BtnUseHandleType.Etc_BeautyCoupon;
			}
			
			if (info.ItemFlyweight.ClearDebuff)
			{
				return BtnUseHandleType.Etc_ClearDebuff;
			}
			
			if (info.ItemFlyweight.ClearSkillPoint)
			{
				return BtnUseHandleType.Etc_ClearSkillPoint;
			}
			
			if (!info.ItemFlyweight.DirectUpgrade.Null)
			{
				return BtnUseHandleType.Etc_DirectUpgrade;
			}
			
			if (!info.ItemFlyweight.GrowthPotion.Null)
			{
				return BtnUseHandleType.Etc_GrowthPotion;
			}
			
			if (!info.ItemFlyweight.Inocent.Null)
			{
				return BtnUseHandleType.Etc_Inocent;
			}
			
			if (!info.ItemFlyweight.JewelPageExpansion.Null)
			{
				return BtnUseHandleType.Etc_JewelPageExpansion;
			}
			
			if (!info.ItemFlyweight.MasterPieceItem.Null)
			{
				return BtnUseHandleType.Etc_MasterPieceItem;
			}
			
			if (!info.ItemFlyweight.NamePlate.Null)
			{
				return BtnUseHandleType.Etc_NamePlate;
			}
			
			if (!info.ItemFlyweight.NicknameChange.Null)
			{
				return BtnUseHandleType.Etc_NicknameChange;
			}
			
			if (!info.ItemFlyweight.PetPeriodExtension.Null)
			{
				return BtnUseHandleType.Etc_PetPeriodExtension;
			}
			
			if (!info.ItemFlyweight.PotentialScroll.Null)
			{
				return BtnUseHandleType.Etc_PotentialScroll;
			}
			
			if (!info.ItemFlyweight.PotentialStamp.Null)
			{
				return BtnUseHandleType.Etc_PotentialStamp;
			}
			
			if (!info.ItemFlyweight.RandomBox.Null)
			{
				return BtnUseHandleType.Etc_RandomBox;
			}

			if (!info.ItemFlyweight.RandomMoney.Null && info.ItemFlyweight.RandomMoney.Use)
			{
				return BtnUseHandleType.Etc_RandomMoney;
			}
			
			if (!info.ItemFlyweight.StepUpgrade.Null)
			{
				return BtnUseHandleType.Etc_StepUpgrade;
			}
			
			// None when the item has no usable feature.
			return BtnUseHandleType.None;
		}
		
		
		public string GetDescription(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight wrapper = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(item.Description);

			if (wrapper == null)
			{
				return string.Empty;
			}


			// The unformatted message serves both as the format string handed to each helper and
			// as the fallback result.
			string description = wrapper.Msg.Value;
			string specialDescription = string.Empty;
			
			// RandomMoney 아이템인 경우
			if (this.GetDescription_RandomMoney(itemFlyweight, description, out specialDescription))
			{
				// The helpers run in order, and the first one that returns true supplies the text,
				// so an item with both RandomMoney and Inocent records shows the RandomMoney
				// wording.
				return specialDescription;
			}

			// DirectUpgrade 아이템인 경우
			if (this.GetDescription_DirectUpgrade(itemFlyweight, description, out specialDescription))
			{
				return specialDescription;
			}

			// Inocent 아이템인 경우
			if (this.GetDescription_Inocent(itemFlyweight, description, out specialDescription))
			{
				return specialDescription;
			}

			// Reached when no helper applies, or when DirectUpgrade and Inocent both fail to
			// format.
			return description;
		}

		private bool GetDescription_RandomMoney(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, string defaultDescription, out string description)
		{
			description = string.Empty;

            // A null record, or one whose Use flag is unset, is not handled here, which lets the
            // next helper try.
            if (itemFlyweight.RandomMoney.Null)
            {
				return false;
            }

			if (!itemFlyweight.RandomMoney.Use)
			{
				return false;
			}

			// The player's current level index is the key into the bag money limit brackets.
			int playerLevelIndex = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;


            int minLevel = 0, maxLevel = 0;
			long accountLimit = 0;

			Logic.NTable.NFlyweight.NCharacter.Level.Static.BagMoneyLimit bagMoneyLimit;
            // When no bracket exists for that index, the min level, max level and limit all stay 0
            // and are still formatted into the text.
            bool exist = Logic.NTable.NFlyweight.NCharacter.Level.Static.Instance.BagMoneyLimitTree.TryGetValue(playerLevelIndex, out bagMoneyLimit);
            if (exist)
            {
                minLevel = bagMoneyLimit.MinLevel;
                maxLevel = bagMoneyLimit.MaxLevel;
                accountLimit = bagMoneyLimit.LimitMoney;
            }

            // Placeholders {0} to {4} take the random min, the random max, the bracket's min
            // level, its max level and its money limit. This call is not wrapped in a catch, so an
            // exception from it reaches GetDescription's caller.
            description = string.Format(defaultDescription
                , itemFlyweight.RandomMoney.min
                , itemFlyweight.RandomMoney.max
                , minLevel
                , maxLevel
                , accountLimit
            );

			return true;
		}
		
		
		private bool GetDescription_DirectUpgrade(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, string defaultDescription, out string description)
		{
			description = string.Empty;

			if (itemFlyweight.DirectUpgrade.Null)
			{
				return false;
			}

			try
			{
				// The same Permill value fills both {0} and {1}.
				description = string.Format(defaultDescription, itemFlyweight.DirectUpgrade.Permill, itemFlyweight.DirectUpgrade.Permill);
			}
			catch (System.Exception e)
			{
				// A format failure is logged and reported as false, so GetDescription moves on to
				// the Inocent helper and then to the plain message.
				UnityEngine.Debug.LogError(
                        string.Format("[Language Format Error] {0}", e.Message)
                        );
				return false;
            }

			return true;
		}


		private bool GetDescription_Inocent(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, string defaultDescription, out string description)
		{
			description = string.Empty;

			if (itemFlyweight.Inocent.Null)
			{
				return false;
			}

			try
			{
				// The add-side minimum and maximum percentages are the default pair; the branches
				// below replace them when the sub side is in use.
				description = string.Format(defaultDescription, itemFlyweight.Inocent.AddMinPercent, itemFlyweight.Inocent.AddMaxPercent);

				// With both sides used, SubMaxPercent 5 and AddMaxPercent 10 give "-5" and "+10".
				// With only SubUse, SubMinPercent 2 and SubMaxPercent 5 give "-2" and "-5".
				if (itemFlyweight.Inocent.SubUse && itemFlyweight.Inocent.AddUse)
				{
					description = string.Format(defaultDescription
						, "-" + itemFlyweight.Inocent.SubMaxPercent
						, "+" + itemFlyweight.Inocent.AddMaxPercent
						);
				}
				else if (itemFlyweight.Inocent.SubUse)
				{
					description = string.Format(defaultDescription
						, "-" + itemFlyweight.Inocent.SubMinPercent
						, "-" + itemFlyweight.Inocent.SubMaxPercent
						);
				}
			}
            catch (System.Exception e)
            {
				// On a format failure the error is logged and false is returned, so GetDescription
				// falls back to the plain message.
				UnityEngine.Debug.LogError(
                        string.Format("[Language Format Error] {0}", e.Message)
                        );
				return false;
            }

			return true;
		}

		
		public bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			// Miscellaneous items report no required level; the 0 only fills the out parameter.
			requiredLevel = 0;
			return false;
		}
#endregion IStrategy implement
	}
}
