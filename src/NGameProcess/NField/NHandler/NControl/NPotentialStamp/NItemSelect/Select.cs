/*
 * Handles picking a target item from the stamp item-select list. On release it loads the stamp
 * window and gives it the chosen item and the stamp item number from the item-select window, then
 * unloads that window. LoadCompletePotentialStamp is the load callback: it wires the buttons to
 * the stamp NUse handlers and fills in the item icon and name, potential grade and one row per
 * potential option.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialStamp.NItemSelect
{
	public class Select : NBase.NObject.IHandler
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
			NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;
			// Temp is read as the pressed button; when there is none, nothing happens.
			UIBase.NComponent.CUIButton temp = UIBase.NComponent.Static.Instance.Temp;
			if (null == temp)
			{
				return;
			}
			// A loaded stamp window blocks a second one, and the item-select window stays open.
			if (null != instance.PotentialStamp)
			{
				return;
			}
			NGameObject.NControl.NPotentialStamp.ListItem item = temp.GetComponent<NGameObject.NControl.NPotentialStamp.ListItem>();
			{
				instance.PotentialStamp = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialStamp>.Load(LoadCompletePotentialStamp);
				// The callback reads LogicItem from this object, so it relies on this assignment
				// being in place when it runs.
				instance.PotentialStamp.LogicItem = item.LogicItem;
				// stampItemNo is copied before the item-select window is unloaded and nulled
				// below.
				instance.PotentialStamp.stampItemNo = instance.PotentialStampItemSelect.stampItemNo;
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialStampItemSelect>.Unload(instance.PotentialStampItemSelect);
				instance.PotentialStampItemSelect = null;
			}
		}
		static private void LoadCompletePotentialStamp(NGameObject.NObject.NField.NControl.PotentialStamp objectControl)
		{
			NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;
			// Checks that the loaded object is still the one stored in the field.
			Swift.Infra.Trace.Assert(objectControl == instance.PotentialStamp);

			// 1
			NGameObject.NObject.NField.NControl.PotentialStamp potentialstamp = instance.PotentialStamp;
			Logic.NFeature.Item logicItem = potentialstamp.LogicItem;
			
			NGameObject.NControl.PotentialStamp control = potentialstamp.Control;
			// 버튼 콜백 함수 등록
			control.CloseButton.Handler = new NUse.Close();
			control.ChangeButton.Handler = new NUse.Change();
			control.UseButton.Handler = new NUse.Use();
			// Unlike the scroll window, this window gets no UseCloseButton handler.
			control.ConfirmButton.Handler = new NUse.Confirm();
			// 초기화
			control.Enable(true);
			control.UseButton.Enable();
			control.ConfirmButton.Disable();
			// 변경 버튼 비활성화
			control.ChangeButton.Basic.gameObject.SetActive(false);
			// Hiding Basic is what lets NUse.Change proceed, since that handler returns while
			// Basic is active.
			control.ChangeButton.Active.gameObject.SetActive(true);

			// 3. 아이템 아이콘
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			// The item's client table row supplies the icon name and the language key for its
			// blue-prefixed name.
			control.Icon.SetSprite(itemFlyweight.IconName);
			string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);
			control.ItemName.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Blue + itemName);

			// 4
			ushort potentialGrade = logicItem.Equip.GetPotentialGrade();
			// The potential grade indexes the grade table directly. The row's icon and type drive
			// the next two steps.
			Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight potentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[potentialGrade];
			// 4.1 잠재능력 등급
			control.PotentialGrade.SetSprite(potentialGradeFlyweight.IconName);
			// 4.2 잠재능력 단어
			string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Potential_Common_PotentialTitle");
			// Desc is set only for Rare, Epic and Unique; any other type leaves it unchanged.
			if (potentialGradeFlyweight.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Rare)
			{
				control.Desc.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Rare + desc);
			}
			else if (potentialGradeFlyweight.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Epic)
			{
				control.Desc.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Epic + desc);
			}
			else if (potentialGradeFlyweight.type == Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Unique)
			{
				control.Desc.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Unique + desc);
			}

			int optionPosition = 0;
			// All rows are hidden first and then one is shown per option, so an item with three
			// options shows rows 0 to 2.
			foreach (NGameObject.NControl.NPotentialStamp.Option item in control.listOption)
			{
				item.gameObject.SetActive(false);
			}
			// optionPosition indexes listOption directly, so the item must not have more options
			// than listOption has rows.
			foreach (System.Collections.Generic.KeyValuePair<short, int> pair in potentialstamp.LogicItem.Equip.PotentialOptionTree)
			{
				short index = pair.Key;
				int value = pair.Value;
				Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight =
				Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(index);
				string optionCode = optionFlyweight.Code.Value;

				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight labelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(optionCode);
				NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy convertHandler = labelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
				string optionValue = string.Empty;
				// The option code is parsed into the enum that matches SortType: 0 means integer,
				// then Percent, then Permill. Enum.Parse throws on a code that is not a name in
				// that enum, and any other SortType leaves optionValue empty.
				if ( (int)optionFlyweight.SortType == 0 )
				{
					Logic.NTable.NSubFlyweight.Option.Type.EInteger optionTypeInteger = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), optionCode);
					optionValue = convertHandler.GetConvertValue(optionTypeInteger, value);
				}
				else if (Logic.NTable.NFlyweight.NItem.Option.Type.Percent == optionFlyweight.SortType)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPercent optionTypePercent = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), optionCode);
					optionValue = convertHandler.GetConvertValue(optionTypePercent, value);
				}
				else if (Logic.NTable.NFlyweight.NItem.Option.Type.Permill == optionFlyweight.SortType)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPermill optionTypePermill = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), optionCode);
					optionValue = convertHandler.GetConvertValue(optionTypePermill, value);
				}

				control.listOption[optionPosition].gameObject.SetActive(true);
				// 이름
				control.listOption[optionPosition].Type.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + labelFlyweight.Label.Value);
				// 값
				control.listOption[optionPosition].Value.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + optionValue);
				optionPosition++;
			}
		}
	}
}
