/*
 * Supplies the item-popup behaviour for buff potions: a Consumable popup, the BuffPotion use
 * button, and a required level taken from the potion's own level, which is always reported as
 * present. The description starts from the item's language entry. WriteOption turns the option
 * values of the potion's buff into label-plus-value strings, and GetDescription joins them with
 * commas and formats them into the message's first placeholder. Labels and their number formats
 * come from the OptionLabel table, whose UINumberFormat value supplies the strategy that renders
 * each number.
 */
using System;
using System.Collections.Generic;
using NGameObject.NControl.NItemPopup.NData;
using static NGameObject.NControl.NItemPopup.Types;
using NGameProcess.NField.NFunction.NStrategy;


namespace NGameProcess.NField.NFunction.NItemPopup.NStrategy
{
	public class BuffPotion: IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
#region Constructor			
		public BuffPotion()
		{
		}
#endregion		
		
		
#region IStrategy implement
		/// <summary>
		/// Returns a constant equal to the class name.
		/// </summary>
		public string Type
		{
			get
			{
				return "BuffPotion";
			}
		}
		
		
		public PopupType GetPopupType(Info info)
		{
			return PopupType.Consumable;
		}
		
		
		public BtnUseHandleType GetBtnUseHandle(Info info)
		{
			return BtnUseHandleType.BuffPotion;
		}
		
		
		public string GetDescription(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			// The client-side item row is reached through pair, and its Description code is looked
			// up in the language table; a missing language entry makes the whole description
			// empty.
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight wrapper = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(item.Description);
			
			if (wrapper == null)
			{
                return string.Empty;
            }

            string str = string.Empty;
			int level = itemFlyweight.BuffPotion.Level;
			// Only options with a non-zero value and a matching label row reach this list.
			List<string> buffOptionString = WriteOption(itemFlyweight.BuffPotion.BuffCode);
			
			// With no usable option there is nothing to place in the message, so the result is
			// empty rather than a message with a blank slot.
			if (buffOptionString.Count == 0)
			{
				return string.Empty;
			}
			
			// isBegin keeps the separator off the first entry, so entries "A+10" and "B+5%" become
			// "A+10, B+5%".
			bool isBegin = true;
			foreach(string currentBuffOptionString in buffOptionString)
			{			
				var appendForm = string.Empty;
				if (isBegin)
				{
					isBegin = false;
					appendForm = currentBuffOptionString;
				}
				else
				{
					appendForm = ", " + currentBuffOptionString;
				}
				str += appendForm;
			}

			// The whole joined list fills placeholder {0} of the language message.
			return string.Format(wrapper.Msg.Value, str);
		}
		
		
		public bool GetRequiredLevel(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, out int requiredLevel)
		{
			// The required level is the buff potion's Level, and true marks it as present.
			requiredLevel = itemFlyweight.BuffPotion.Level;
			return true;
		}
#endregion IStrategy implement
		
		
		
#region Inner Function	
		/// <summary>
		/// 옵션을 텍스트로 표시합니다.
		/// </summary>
		private List<string> WriteOption(Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight buffFlyweight)
		{
			// Label rows are keyed by the name of an option enum value, not by its number.
			var labelContainer = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container;
			
			// 결과 반환용
			var list = new List<string>();
			
			
			// findMax counts processes: the first pass tests 0 and continues, the second tests 1
			// and breaks, so only the first Process of the buff contributes options.
			int findMax = 0;
			foreach (Logic.NTable.NFlyweight.NBattle.Buff.BinaryFlyweight.Process process in buffFlyweight.ProcesssElements)
			{
				// 옵션은 1개만 설정
				if (findMax++ == 1 )
				{
					break;
				}
			
				// The three lists of an option are read in turn (integers, then percents, then
				// permills), so the result keeps that order.
				Logic.NTable.NSubFlyweight.Option option = process.Option;
				
				
				// int타입
				foreach (Logic.NTable.NSubFlyweight.Option.Integer element in option.IntegerList)
				{
					// 수치가 없으면 넘어감.
					if (element.Value == 0)
					{
						continue;
					}

					
					// The element index is read as an EInteger value, and its enum name is the
					// label key; an index with no label row is skipped without output.
					Logic.NTable.NSubFlyweight.Option.Type.EInteger convertEnum = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)element.Index;
					ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight convertType = labelContainer.SearchCode(convertEnum.ToString());
					if ( convertType == null )
					{
						continue;
					}
					
					// IStrategy
					NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy convertStrategy = convertType.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
					
					// 변환값
					string convertValue = convertStrategy.GetConvertValue(convertEnum, element.Value);

                    // 결과값
                    string result = convertType.Label.Value +convertValue;
					
					// 리스트에 추가
					list.Add(result);
				}
				
				
				// Percent 타입
				foreach (Logic.NTable.NSubFlyweight.Option.Percentage element in option.PercentList)
				{
					// 수치가 없으면 넘어감.
					if (element.Value.RawValue == 0)
					{
						continue;
					}
					
					// Percent entries are tested and converted through RawValue, and they use the
					// same label lookup as the integer list.
					Logic.NTable.NSubFlyweight.Option.Type.EPercent convertEnum = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)element.Index;
					ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight convertType = labelContainer.SearchCode(convertEnum.ToString());
					if ( convertType == null )
					{
						continue;
					}
					
					// IStrategy
					NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy convertStrategy = convertType.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
					// 변환값
					string convertValue = convertStrategy.GetConvertValue(convertEnum, element.Value.RawValue);
					
					// 결과값
					string result = convertType.Label.Value +convertValue;
					
					// 리스트에 추가
					list.Add(result);
				}
				
				
				// Permillage 타입
				foreach (Logic.NTable.NSubFlyweight.Option.Permillage element in option.PermillList)
				{
					// 수치가 없으면 넘어감.
					if (element.Value.RawValue == 0)
					{
						continue;
					}
					
					// Permill entries follow the same path, with the index read as EPermill.
					Logic.NTable.NSubFlyweight.Option.Type.EPermill convertEnum = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)element.Index;
					ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight convertType = labelContainer.SearchCode(convertEnum.ToString());
					if ( convertType == null )
					{
						continue;
					}
					
					// IStrategy
					NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy convertStrategy = convertType.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
					// 변환값
					string convertValue = convertStrategy.GetConvertValue(convertEnum, element.Value.RawValue);
					
					// 결과값
					string result = convertType.Label.Value +convertValue;
					
					// 리스트에 추가
					list.Add(result);
				}
			}
			


			// Empty when the first process has no non-zero, labelled value, or when the buff has
			// no process at all.
			return list;
		}
#endregion	
	}
}
