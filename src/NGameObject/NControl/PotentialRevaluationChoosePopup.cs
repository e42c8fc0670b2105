/*
 * Fills a two-column comparison popup for a potential revaluation. The left side shows the item's
 * current potential grade and options. The right side shows the grade passed in by the caller and
 * the options in the item's temporary option tree. SetPotential does all the work in one pass: it
 * resolves each grade's icon and colored title, hides every option row, then walks the current
 * option tree into OldOptions and the temporary tree into NewOptions. Each option goes from its
 * index through the item option table to a code, then through the label table to a label and a
 * number-format strategy that renders the value.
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
	
	public class PotentialRevaluationChoosePopup : IControl
	{
		public CUIText PotentialTitleOld;
		public CUIText PotentialTitleNew;

		public CUIButton CloseButton;

		public CUISprite OldGrade;
		public CUISprite NewGrade;
	
		public CUIButton Btn_ConfirmOld;
		public CUIButton Btn_ConfirmNew;
		public CUIButton Btn_Confirm;

		public GameObject CheckOld;
		public GameObject CheckNew;

		/// <summary>
		/// Row pools filled in order from index 0. Each must hold at least as many rows as the
		/// matching option tree has entries, because SetPotential indexes them by a running count;
		/// a tree with more entries than rows throws ArgumentOutOfRangeException.
		/// </summary>
		public List<NGameObject.NControl.NTransactionSet.Option> OldOptions = new List<NTransactionSet.Option> ();
		public List<NGameObject.NControl.NTransactionSet.Option> NewOptions = new List<NTransactionSet.Option> ();

		[HideInInspector]
		public bool isNew;

		public override void SetBackButton()
		{
			StackBackButton.Push (CloseButton);
		}

		/// <summary>
		/// The old grade is read from the item itself, while the new grade comes only from
		/// newGradeFly, so the caller decides the right-hand icon and title. The right-hand
		/// options, however, always come from the item's TempPotentialOptionTree.
		/// </summary>
		public void SetPotential (Logic.NFeature.Item valuedItem, Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight newGradeFly)
		{
			// GetPotentialGrade returns an index into the grade table's IndexContainer, which
			// yields the flyweight carrying the icon name and grade type.
			ushort oldIndex = valuedItem.Equip.GetPotentialGrade ();
			Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight oldGradeFly = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[oldIndex];
			
			OldGrade.SetSprite (oldGradeFly.IconName);
			NewGrade.SetSprite (newGradeFly.IconName);

			// One localized title string serves both sides; only the color prefix in front of it
			// differs by grade type.
			string potentialTitleText = Language.Static.Instance.GetMessage ("Potential_Common_PotentialTitle");

			// Only Rare, Epic and Unique get a title. Any other grade type leaves
			// PotentialTitleOld holding whatever text it had before, and the same holds for
			// PotentialTitleNew below.
			if (oldGradeFly.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Rare) 
			{
				PotentialTitleOld.SetText ((NObject.NField.NControl.NCommon.TextColor.Rare + potentialTitleText));
			} 
			else if (oldGradeFly.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Epic) 
			{
				PotentialTitleOld.SetText ((NObject.NField.NControl.NCommon.TextColor.Epic + potentialTitleText));
			} 
			else if (oldGradeFly.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Unique) 
			{
				PotentialTitleOld.SetText ((NObject.NField.NControl.NCommon.TextColor.Unique + potentialTitleText));
			}

			if (newGradeFly.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Rare) 
			{
				PotentialTitleNew.SetText ((NObject.NField.NControl.NCommon.TextColor.Rare + potentialTitleText));
			} 
			else if (newGradeFly.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Epic) 
			{
				PotentialTitleNew.SetText ((NObject.NField.NControl.NCommon.TextColor.Epic + potentialTitleText));
			} 
			else if (newGradeFly.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Unique) 
			{
				PotentialTitleNew.SetText ((NObject.NField.NControl.NCommon.TextColor.Unique + potentialTitleText));
			}
			
			// Every row on both sides is hidden before filling, so rows shown by an earlier call
			// with more options do not stay visible when this item has fewer.
			foreach(NGameObject.NControl.NTransactionSet.Option option in OldOptions)
			{
				option.gameObject.SetActive(false);
			}
			
			foreach(NGameObject.NControl.NTransactionSet.Option option in NewOptions)
			{
				option.gameObject.SetActive(false);
			}
			
			//옵션셋팅
			int optionCount = 0;
			// Rows are filled in the tree's enumeration order, one row per entry: the first pair
			// goes to OldOptions[0], the second to OldOptions[1], and so on.
			foreach(KeyValuePair<Int16, int> pair in valuedItem.Equip.PotentialOptionTree)
			{
				short optionIndex = pair.Key;
				int optionValue = pair.Value;
				
				// The key is an option index, resolved to its option flyweight. That flyweight's
				// code string is then the lookup key for the client-side label row holding the
				// display label and number format.
				Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionIndex);
				string optionCode = optionFlyweight.Code.Value;
				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(optionCode);
				
				// The label row's number format is used as the strategy that turns the raw integer
				// value into display text.
				NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy strategy = optionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
				
				// Stays empty when SortType is none of Integer, Percent or Permill, so the row
				// then shows only the orange color prefix with no number.
				string valueText = string.Empty;
				
				if(optionFlyweight.SortType.Equals(Logic.NTable.NFlyweight.NItem.Option.Type.Integer))
				{
					// The option code must be the exact name of a member of the matching enum,
					// because Enum.Parse throws ArgumentException otherwise. The parsed member is
					// passed with the raw value to the strategy.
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
				OldOptions[optionCount].gameObject.SetActive(true);
				// The label is shown in gray and the formatted value in orange; optionCount then
				// advances so the next entry lands in the next row.
				OldOptions[optionCount].Type.SetText(NObject.NField.NControl.NCommon.TextColor.Gray + optionLabelFlyweight.Label.Value);
				OldOptions[optionCount].Value.SetText(NObject.NField.NControl.NCommon.TextColor.Orange + valueText);
				optionCount++;
			}
			
			// Restarts at 0 so the new side fills NewOptions from its first row, however many old
			// options were shown.
			optionCount = 0;
			//옵션셋팅
			foreach(KeyValuePair<Int16, int> pair in valuedItem.Equip.TempPotentialOptionTree)
			{
				short optionIndex = pair.Key;
				int optionValue = pair.Value;
				
				// Uses the same lookup and formatting chain as the old side, applied to
				// TempPotentialOptionTree. The enum-name and row-count requirements apply here
				// too.
				Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionIndex);
				string optionCode = optionFlyweight.Code.Value;
				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(optionCode);
				
				NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy strategy = optionLabelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
				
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
				NewOptions[optionCount].gameObject.SetActive(true);
				NewOptions[optionCount].Type.SetText(NObject.NField.NControl.NCommon.TextColor.Gray + optionLabelFlyweight.Label.Value);
				NewOptions[optionCount].Value.SetText(NObject.NField.NControl.NCommon.TextColor.Orange + valueText);
				optionCount++;
			}
			
		}
	}
}
