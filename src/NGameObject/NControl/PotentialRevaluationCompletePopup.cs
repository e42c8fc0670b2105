/*
 * Shows the outcome of a potential revaluation: the item's current potential grade as an icon and
 * colored title, plus one row per entry of the item's potential option tree. SetPotential reads
 * everything from the passed item, hides all rows, then fills Options from index 0. It uses the
 * same option-index to code to label-and-strategy lookup as the old column of
 * PotentialRevaluationChoosePopup. Btn_Confirm is also the button pushed for back.
 */
namespace NGameObject.NControl
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	using UIBase;
	using UIBase.NComponent;

	using ClientLogic.Table.NFlyweight.NItem;
	using ClientLogic.Table.NFlyweight.NLanguage;

	
	using Logic.NFeature;
	using NGameObject.NObject.NField.NControl;
	using NGameProcess;
	using NGameProcess.NStatic.NFunction;
	using NGameProcess.NField.NFunction;
	using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
	
	public class PotentialRevaluationCompletePopup : IControl
	{
		public CUIText PotentialTitle;
		public CUISprite Grade;
		public CUIButton Btn_Confirm;

		/// <summary>
		/// Row pool for the options. It needs at least as many rows as PotentialOptionTree has
		/// entries, since rows are addressed by a running count.
		/// </summary>
		public List<NGameObject.NControl.NTransactionSet.Option> Options = new List<NTransactionSet.Option>();

		public override void SetBackButton()
		{
			StackBackButton.Push(Btn_Confirm);
		}

		public void SetPotential(Logic.NFeature.Item valuedItem)
		{
			// The grade index comes from the item rather than from a parameter, so the popup shows
			// whatever grade the item holds when this is called.
			ushort index = valuedItem.Equip.GetPotentialGrade();
			Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight gradeFly = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[index];

			string potentialTitleText = Language.Static.Instance.GetMessage("Potential_Common_PotentialTitle");

			
			// Grade types other than Rare, Epic and Unique leave PotentialTitle unchanged, while
			// the sprite below is set for every grade.
			if(gradeFly.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Rare)
			{
				PotentialTitle.SetText((NObject.NField.NControl.NCommon.TextColor.Rare+potentialTitleText));
			}
			else if(gradeFly.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Epic)
			{
				PotentialTitle.SetText((NObject.NField.NControl.NCommon.TextColor.Epic+potentialTitleText));
			}
			else if(gradeFly.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Unique)
			{
				PotentialTitle.SetText((NObject.NField.NControl.NCommon.TextColor.Unique+potentialTitleText));
			}

			Grade.SetSprite(gradeFly.IconName);
			
			// Hiding all rows first keeps rows from an earlier, longer option list from staying
			// visible.
			foreach(NGameObject.NControl.NTransactionSet.Option option in Options)
			{
				option.gameObject.SetActive(false);
			}
			
			//옵션셋팅
			int optionCount = 0;
			foreach(KeyValuePair<Int16, int> pair in valuedItem.Equip.PotentialOptionTree)
			{
				short optionIndex = pair.Key;
				int optionValue = pair.Value;
				
				Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionIndex);
				string optionCode = optionFlyweight.Code.Value;
				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(optionCode);
				
				NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy strategy = optionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
				
				// Remains empty for a SortType outside Integer, Percent and Permill. Enum.Parse in
				// the branches throws if the code is not a member name of the chosen enum.
				string valueText = string.Empty;
				
				if(optionFlyweight.SortType.Equals(Logic.NTable.NFlyweight.NItem.Option.Type.Integer))
				{
					Logic.NTable.NSubFlyweight.Option.Type.EInteger data = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), optionCode);
					valueText = strategy.GetConvertValue(data, optionValue);
				}
				else if(optionFlyweight.SortType.Equals(Logic.NTable.NFlyweight.NItem.Option.Type.Percent))
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPercent data = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), optionCode);
					valueText = strategy.GetConvertValue(data, optionValue);
				}
				else if(optionFlyweight.SortType.Equals(Logic.NTable.NFlyweight.NItem.Option.Type.Permill))
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPermill data = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), optionCode);
					valueText = strategy.GetConvertValue(data, optionValue);
				}
				
				//옵션 리스트가 고정길이만큼 출력되기 때문에 나올수 있는 옵션 갯수 체크 여분 체크하면 OutOfRage일수가 없음
				Options[optionCount].gameObject.SetActive(true);
				// The label is gray and the value orange; the counter then moves on, so entry n
				// lands in Options[n].
				Options[optionCount].Type.SetText(NObject.NField.NControl.NCommon.TextColor.Gray + optionLabelFlyweight.Label.Value);
				Options[optionCount].Value.SetText(NObject.NField.NControl.NCommon.TextColor.Orange + valueText);
				optionCount++;
			}
		}
	}
}
