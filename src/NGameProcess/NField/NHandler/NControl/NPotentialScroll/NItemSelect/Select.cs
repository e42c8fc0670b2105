/*
 * Handles picking a target item from the scroll item-select list. On release it loads the scroll
 * window and gives it the chosen item and the scroll carried over from the item-select window,
 * then unloads the item-select window. LoadCompletePotentialScroll is the load callback: it wires
 * the buttons to the NUse handlers, sets their starting states, and fills in the scroll name, item
 * icon and name, potential grade and one row per potential option.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialScroll.NItemSelect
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
			// Temp is read as the button that was pressed; when there is none, the release is
			// ignored.
			UIBase.NComponent.CUIButton temp = UIBase.NComponent.Static.Instance.Temp;
			if (null == temp)
			{
				return;
			}
			// Only one scroll window is allowed at a time: if one is already loaded, the selection
			// is ignored and the item-select window stays open.
			if (null != instance.PotentialScroll)
			{
				return;
			}
			NGameObject.NControl.NPotentialScroll.ListItem item = temp.GetComponent<NGameObject.NControl.NPotentialScroll.ListItem>();
			{
				// The completion callback reads LogicItem and ScrollItem from this object, so it
				// relies on these assignments being in place by the time it runs.
				instance.PotentialScroll = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialScroll>.Load(LoadCompletePotentialScroll);
				instance.PotentialScroll.LogicItem = item.LogicItem;
				// ScrollItem must be copied before the next two lines unload the item-select
				// window and null its field.
				instance.PotentialScroll.ScrollItem = instance.PotentialScrollItemSelect.ScrollItem;
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialScrollItemSelect>.Unload(instance.PotentialScrollItemSelect);
				instance.PotentialScrollItemSelect = null;
			}
		}
		static private void LoadCompletePotentialScroll(NGameObject.NObject.NField.NControl.PotentialScroll objectControl)
		{
			NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;
			// Checks that the loaded object is still the one stored in the field.
			Swift.Infra.Trace.Assert(objectControl == instance.PotentialScroll);

			// 1
			NGameObject.NObject.NField.NControl.PotentialScroll potentialScroll = instance.PotentialScroll;
			Logic.NFeature.Item logicItem = potentialScroll.LogicItem;
			Logic.NFeature.Item scrollItem = potentialScroll.ScrollItem;
			NGameObject.NControl.PotentialScroll control = potentialScroll.Control;
			// 버튼 콜백 함수 등록
			control.CloseButton.Handler = new NUse.Close();
			control.ChangeButton.Handler = new NUse.Change();
			control.UseButton.Handler = new NUse.Use();
			// CloseButton and UseCloseButton both get NUse.Close, so either one unloads the whole
			// window.
			control.UseCloseButton.Handler = new NUse.Close();
			control.ConfirmButton.Handler = new NUse.Confirm();
			// 초기화
			control.Enable(true);
			// In the starting state use can be pressed and confirm cannot. NUse.Use later disables
			// UseButton and enables UseCloseButton when its popup opens.
			control.UseButton.Enable();
			control.ConfirmButton.Disable();
			// 변경 버튼 비활성화
			control.ChangeButton.Basic.gameObject.SetActive(false);
			// NUse.Change returns early whenever Basic is active, so hiding Basic here is what
			// lets the change button work.
			control.ChangeButton.Active.gameObject.SetActive(true);

			// 2. 스크롤 이름
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight scrollItemFlyweight = scrollItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			// The flyweight's pair is cast to the client item table row. Its Language key is
			// resolved to the display name, which gets the blue color prefix.
			string scrollName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(scrollItemFlyweight.Language);
			control.ScrollName.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Blue + scrollName);

			// 3. 아이템 아이콘
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			control.Icon.SetSprite(itemFlyweight.IconName);
			string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);
			control.ItemName.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Blue + itemName);

			// 4
			ushort potentialGrade = logicItem.Equip.GetPotentialGrade();
			// The item's potential grade is used directly as an index into the grade table. The
			// row supplies the grade icon and the type that picks the title color.
			Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight potentialGradeFlyweight = Logic.NTable.NFlyweight.NPotential.PotentialGrade.Static.Instance.IndexContainer[potentialGrade];
			// 4.1 잠재능력 등급
			control.PotentialGrade.SetSprite(potentialGradeFlyweight.IconName);
			// 4.2 잠재능력 단어
			string desc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Potential_Common_PotentialTitle");
			// Only Rare, Epic and Unique set Desc; any other type leaves the Desc text unchanged.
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
			// Every option row is hidden first. The loop below then shows exactly one row per
			// option, so an item with two options shows rows 0 and 1 and the rest stay hidden.
			foreach (NGameObject.NControl.NPotentialStamp.Option item in control.listOption)
			{
				item.gameObject.SetActive(false);
			}
			// Rows are filled in the tree's enumeration order. optionPosition indexes listOption
			// directly, so the item must not have more options than listOption has rows.
			foreach (System.Collections.Generic.KeyValuePair<short, int> pair in potentialScroll.LogicItem.Equip.PotentialOptionTree)
			{
				short index = pair.Key;
				int value = pair.Value;
				Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = 
				Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(index);
				// The key is the option index. Its Code string is used both to find the label row
				// and as the enum name parsed below.
				string optionCode = optionFlyweight.Code.Value;

				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight labelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(optionCode);
				NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy convertHandler = labelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
				string optionValue = string.Empty;
				// SortType chooses the enum the code is parsed into: 0 means integer, then
				// Percent, then Permill. Enum.Parse throws if the code is not a name in that enum.
				// For any other SortType, optionValue stays empty and the row shows only the
				// label.
				if( (int)optionFlyweight.SortType == 0 )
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
