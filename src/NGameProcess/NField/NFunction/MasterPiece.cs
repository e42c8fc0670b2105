/*
 * Drives three MasterPiece windows held on the shared Field object: the main MasterPiece window,
 * an item-select list and a confirm popup. Each Open method returns early if its slot on Field is
 * already set. Otherwise it starts a UI load, stores the returned object in that slot and, for the
 * first two, sets fields on it. The matching LoadComplete callback then attaches button handlers
 * and sets the starting visible state. OnResult redraws the main window once a result item is
 * known, and FinishedLabelEffect hides the three label effects and shows the result label icon.
 */
namespace NGameProcess.NField.NFunction
{
	public class MasterPiece
	{
		/// <summary>
		/// The load callback asserts that its object equals field.MasterPiece and reads
		/// MasterPieceItem, and both are assigned only after Load returns. The callback therefore
		/// has to run after this method finishes, and the two assignments must stay right after
		/// Load.
		/// </summary>
		public static void OpenMasterPiece(Logic.NFeature.Item masterPieceItem)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A second call while the window is open or still loading does nothing, and the item
			// passed in is ignored.
			if (field.MasterPiece != null)
				return;
			field.MasterPiece = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MasterPiece>.Load(LoadCompleteMasterPiece);
			field.MasterPiece.MasterPieceItem = masterPieceItem;
			// LoadCompleteMasterPiece does not read this field; it reads Premium again from
			// MasterPieceItem's flyweight.
			field.MasterPiece.IsPremium = masterPieceItem.Base.Flyweight.MasterPieceItem.Premium;
		}
		
		static void LoadCompleteMasterPiece(NGameObject.NObject.NField.NControl.MasterPiece objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.MasterPiece);
			
			// Each button gets a new handler instance, so every opened window has its own
			// handlers.
			field.MasterPiece.Control.CloseButton.Handler = new NHandler.NControl.NMasterPiece.CloseButton();
			field.MasterPiece.Control.CancelButton.Handler = new NHandler.NControl.NMasterPiece.CancelButton();
			field.MasterPiece.Control.UseButton.Handler = new NHandler.NControl.NMasterPiece.UseButton();
			field.MasterPiece.Control.MoreUseButton.Handler = new NHandler.NControl.NMasterPiece.MoreUseButton();
			field.MasterPiece.Control.SelectBaseButton.Handler = new NHandler.NControl.NMasterPiece.SelectBaseButton();
			field.MasterPiece.Control.ChangeBaseButton.Handler = new NHandler.NControl.NMasterPiece.ChangeBaseButton();
			field.MasterPiece.Control.SelectCostButton.Handler = new NHandler.NControl.NMasterPiece.SelectCostButton();
			field.MasterPiece.Control.ChangeCostButton.Handler = new NHandler.NControl.NMasterPiece.ChangeCostButton();
			
			// Starting state: the empty base slot and the start talk are shown, while the cost
			// area, parts icon and result talk are hidden. Name, description and label icon stay
			// disabled until OnResult fills them.
			field.MasterPiece.Control.BaseEmpty.SetActive(true);
			field.MasterPiece.Control.Cost.SetActive(false);
			field.MasterPiece.Control.PartsIcon.gameObject.SetActive(false);
			field.MasterPiece.Control.TalkStart.SetActive(true);
			field.MasterPiece.Control.TalkShowResult.SetActive(false);
			field.MasterPiece.Control.LabelIcon.Disable();
			field.MasterPiece.Control.ItemDesc.Disable();
			field.MasterPiece.Control.ItemName.Disable();
			
			field.MasterPiece.Control.UseButton.Basic.SetActive(true);
			field.MasterPiece.Control.UseButton.Active.SetActive(false);
			
			// Only the base selection button starts enabled; the change-base, select-cost and
			// change-cost buttons start disabled.
			field.MasterPiece.Control.SelectBaseButton.Enable();
			field.MasterPiece.Control.ChangeBaseButton.Disable();
			field.MasterPiece.Control.SelectCostButton.Disable();
			field.MasterPiece.Control.ChangeCostButton.Disable();
			
			field.MasterPiece.Control.InputblockForward.SetActive(false);
			
			bool isPremium = field.MasterPiece.MasterPieceItem.Base.Flyweight.MasterPieceItem.Premium;
			if (isPremium)
			{
				field.MasterPiece.Control.Title.SetActive(false);
				field.MasterPiece.Control.TitlePremium.SetActive(true);
			}
			else
			{
				field.MasterPiece.Control.Title.SetActive(true);
				field.MasterPiece.Control.TitlePremium.SetActive(false);
			}
			
			// Resets NextUseMasterPiece, then lets every bag item whose MasterPieceItem is
			// non-null and whose Premium matches this window overwrite it. It ends as the last
			// match in ItemTree's order, or null when there is none. For example, with premium
			// items under keys 5 and 12 and a non-premium one under 8, a premium window keeps the
			// item met last.
			field.MasterPiece.NextUseMasterPiece = null;
			foreach (System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.Item> pair in Logic.Static.Entity.User.Bag.ItemTree)
			{
				Logic.NFeature.Item logicItem = pair.Value;
				if (logicItem.Base.Flyweight.MasterPieceItem.Null == true)
					continue;
				
				if (isPremium != logicItem.Base.Flyweight.MasterPieceItem.Premium)
					continue;
				
				field.MasterPiece.NextUseMasterPiece = logicItem;
			}
			
			
			// The control is enabled only after handlers, visibility and NextUseMasterPiece are
			// all set.
			field.MasterPiece.Control.Enable();
		}
		
		/// <summary>
		/// isBase picks whether the list offers base candidates or cost candidates. It is stored
		/// right after Load, before the callback reads it.
		/// </summary>
		public static void OpenItemSelect(bool isBase)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.MasterPieceItemSelect != null)
				return;
			field.MasterPieceItemSelect = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MasterPieceItemSelect>.Load(LoadCompleteMasterPieceItemSelect);
			field.MasterPieceItemSelect.IsBase = isBase;
		}
		
		static void LoadCompleteMasterPieceItemSelect(NGameObject.NObject.NField.NControl.MasterPieceItemSelect objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.MasterPieceItemSelect);
			
			field.MasterPieceItemSelect.Control.CloseButton.Handler = new NHandler.NControl.NMasterPiece.NItemSelect.CloseButton();
			field.MasterPieceItemSelect.Control.Enable();
			
			if (field.MasterPieceItemSelect.IsBase == true)
			{
				field.MasterPieceItemSelect.Control.TitleBase.SetActive(true);
				field.MasterPieceItemSelect.Control.TitleCost.SetActive(false);
				field.MasterPieceItemSelect.Control.DescBase.SetActive(true);
				field.MasterPieceItemSelect.Control.DescCost.SetActive(false);
			}
			else
			{
				field.MasterPieceItemSelect.Control.TitleBase.SetActive(false);
				field.MasterPieceItemSelect.Control.TitleCost.SetActive(true);
				field.MasterPieceItemSelect.Control.DescBase.SetActive(false);
				field.MasterPieceItemSelect.Control.DescCost.SetActive(true);
			}
			// Hidden first and enabled again at the end only if no row was added.
			field.MasterPieceItemSelect.Control.DescEmpty.Disable();
			
			// SortTree groups bag items under their item flyweight, so the filters below test the
			// group's flyweight and then each item's own Equip data.
			foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> pair in Logic.Static.Entity.User.Bag.SortTree)
			{
				Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = pair.Key;
				
				foreach (Logic.NFeature.Item logicItem in pair.Value)
				{
					// Items flagged MasterPieceCostItem appear only in the cost list, with no
					// further checks.
					if (itemFlyweight.MasterPieceCostItem == true)
					{
						if (field.MasterPieceItemSelect.IsBase == false)
							AddList(logicItem);
					}
					else
					{
						// All other items need an Equip entry with a MasterPiece part and a
						// LabelFlyweight whose Base flag (base list) or Cost flag (cost list) is
						// true.
						if (itemFlyweight.Equip.Null == true)
							continue;
						if (itemFlyweight.Equip.MasterPiece.Null == true)
							continue;
						
						if (logicItem.Equip.LabelFlyweight == null)
							continue;
						
						if (field.MasterPieceItemSelect.IsBase == true)
						{
							if (logicItem.Equip.LabelFlyweight.Base.Value == false)
								continue;
						}
						else
						{
							if (logicItem.Equip.LabelFlyweight.Cost.Value == false)
								continue;
						}
						
						AddList(logicItem);
					}
				}
			}
			
			// An empty list shows DescEmpty in place of rows.
			if (field.MasterPieceItemSelect.Control.List.Count == 0)
				field.MasterPieceItemSelect.Control.DescEmpty.Enable();
		}
		
		/// <summary>
		/// Adds one row to the select list: a select handler, the item itself, icon, label icon,
		/// gray name and a marker if the item is already chosen.
		/// </summary>
		static void AddList(Logic.NFeature.Item logicItem)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			// The client-side flyweight is reached through pair with an as-cast, which gives null
			// if the object is of another type.
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			UIBase.NObject.NList.UIListItem listItem = field.MasterPieceItemSelect.Control.List.Add(new UIBase.NComponent.NList.ListItem(), true);
			NGameObject.NControl.NMasterPiece.ListItem logicListItem = listItem as NGameObject.NControl.NMasterPiece.ListItem;
			logicListItem.Select.Handler = new NHandler.NControl.NMasterPiece.NItemSelect.SelectButton();
			logicListItem.LogicItem = logicItem;
			logicListItem.Icon.SetSpriteCustomSize(flyweight.IconName);
			// Rows for non-equip items, such as cost items, get their label icon disabled. Equip
			// rows use LabelFlyweight, which the select filter checked is non-null.
			if (logicItem.Base.Flyweight.Equip.Null == false)
				logicListItem.LabelIcon.SetSprite(logicItem.Equip.LabelFlyweight.IconName.Value, false);
			else
				logicListItem.LabelIcon.Disable();
			string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language);
			// The gray colour prefix is joined directly in front of the localized name.
			logicListItem.ItemName.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + itemName, false);
			
			// Reads field.MasterPiece, so the main window must exist while this list is filled.
			// BaseItem is checked first, so an item held as both base and cost shows the base
			// marker.
			if (field.MasterPiece.BaseItem == logicItem)
			{
				logicListItem.Frame.SetActive(false);
				logicListItem.FrameReserved.SetActive(true);
				logicListItem.IsBase.SetActive(true);
				logicListItem.IsCost.SetActive(false);
			}
			else if (field.MasterPiece.CostItem == logicItem)
			{
				logicListItem.Frame.SetActive(false);
				logicListItem.FrameReserved.SetActive(true);
				logicListItem.IsBase.SetActive(false);
				logicListItem.IsCost.SetActive(true);
			}
			else
			{
				logicListItem.Frame.SetActive(true);
				logicListItem.FrameReserved.SetActive(false);
				logicListItem.IsBase.SetActive(false);
				logicListItem.IsCost.SetActive(false);
			}
		}
		
		/// <summary>
		/// Uses the same guard pattern as the other windows, but sets no fields before the
		/// callback.
		/// </summary>
		public static void OpenConfirmPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.MasterPieceConfirmPopup != null)
				return;
			field.MasterPieceConfirmPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MasterPieceConfirmPopup>.Load(LoadCompleteConfirmPopup);
		}
		
		static void LoadCompleteConfirmPopup(NGameObject.NObject.NField.NControl.MasterPieceConfirmPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.MasterPieceConfirmPopup);
			
			field.MasterPieceConfirmPopup.Control.UseButton.Handler = new NHandler.NControl.NMasterPiece.NConfirmPopup.UseButton();
			field.MasterPieceConfirmPopup.Control.CancelButton.Handler = new NHandler.NControl.NMasterPiece.NConfirmPopup.CancelButton();
			
			field.MasterPieceConfirmPopup.Control.Enable();
		}
		
		/// <summary>
		/// Redraws the main window for a result: it hides the base and cost areas, shows the result
		/// icon and talk text, refreshes NextUseMasterPiece and swaps the use buttons. For equip
		/// items it also writes option lines with an end date and enables an NPC by label type.
		/// </summary>
		public static void OnResult(Logic.NFeature.Item logicItem, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight flyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			
			field.MasterPiece.Control.Base.SetActive(false);
			
			field.MasterPiece.Control.Cost.SetActive(false);
			
			field.MasterPiece.Control.ResultIcon.SetSprite(flyweight.IconName, false);
			
			string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language);
			
			field.MasterPiece.Control.TalkStart.SetActive(false);
			field.MasterPiece.Control.TalkShowResult.SetActive(true);
			// The localized default text is set first and then read back from the label as a
			// format string, with {0} replaced by the item name. If the message has no {0}, the
			// name is left out, and a stray brace makes string.Format throw FormatException.
			UIBase.NComponent.CUIText talkTextComponent = field.MasterPiece.Control.TalkShowResult.GetComponent<UIBase.NComponent.CUIText>();
			string talkText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(talkTextComponent.DefaultText);
			talkTextComponent.SetText(talkText);
			string temp = talkTextComponent.Label.text;
			temp = string.Format(temp, itemName);
			talkTextComponent.SetText(temp);
			
			// Repeats the scan from LoadCompleteMasterPiece, so NextUseMasterPiece reflects the
			// bag as it is when this method runs.
			bool isPremium = field.MasterPiece.MasterPieceItem.Base.Flyweight.MasterPieceItem.Premium;
			field.MasterPiece.NextUseMasterPiece = null;
			foreach (System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.Item> pair in Logic.Static.Entity.User.Bag.ItemTree)
			{
				Logic.NFeature.Item tempLogicItem = pair.Value;
				if (tempLogicItem.Base.Flyweight.MasterPieceItem.Null == true)
					continue;
				
				if (isPremium != tempLogicItem.Base.Flyweight.MasterPieceItem.Premium)
					continue;
				
				field.MasterPiece.NextUseMasterPiece = tempLogicItem;
			}
			
			// MoreUseButton is always enabled here; its Active look is shown only when another
			// matching item was found, and otherwise it keeps Basic.
			field.MasterPiece.Control.UseButton.Disable();
			field.MasterPiece.Control.MoreUseButton.Enable();
			if (field.MasterPiece.NextUseMasterPiece == null)
			{
				field.MasterPiece.Control.MoreUseButton.Basic.SetActive(true);
				field.MasterPiece.Control.MoreUseButton.Active.SetActive(false);
			}
			else
			{
				field.MasterPiece.Control.MoreUseButton.Basic.SetActive(false);
				field.MasterPiece.Control.MoreUseButton.Active.SetActive(true);
			}
			
			// For a non-equip result only the name is shown, the description is cleared, and no
			// NPC is enabled.
			if (logicItem.Equip == null)
			{
				field.MasterPiece.Control.ItemDesc.Enable();
				field.MasterPiece.Control.ItemDesc.SetText(string.Empty, false);
				
				field.MasterPiece.Control.ItemName.Enable();
				field.MasterPiece.Control.ItemName.SetText(itemName, false);
				return;
			}
			
			// Builds one "Label : value" line per entry in LabelOptionTree, each ending in a
			// newline, so the end date follows the last option directly.
			string optionDesc = string.Empty;
			foreach (System.Collections.Generic.KeyValuePair<short, int> pair in logicItem.Equip.LabelOptionTree)
			{
				short optionIndex = pair.Key;
				int optionValue = pair.Value;
				
				// Option index leads to the option code, which finds the client label flyweight,
				// whose UINumberFormat is cast to the strategy that formats the value.
				Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex(optionIndex);
				string optionCode = optionFlyweight.Code.Value;
				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight optionLabelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(optionCode);
				NStrategy.NOptionLabel.IStrategy strategy = optionLabelFlyweight.UINumberFormat.Value as NStrategy.NOptionLabel.IStrategy;
				
				string convertValue = string.Empty;
				// SortType chooses which enum the code is parsed into; Enum.Parse throws
				// ArgumentException if the code is not a member. Any other SortType leaves
				// convertValue empty, giving a line of just "Label : ".
				if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EInteger key = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), optionCode);
					convertValue = strategy.GetConvertValue(key, optionValue);
				}
				else if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPercent key = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), optionCode);
					convertValue = strategy.GetConvertValue(key, optionValue);
				}
				else if (optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
				{
					Logic.NTable.NSubFlyweight.Option.Type.EPermill key = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), optionCode);
					convertValue = strategy.GetConvertValue(key, optionValue);
				}
				optionDesc += optionLabelFlyweight.Label.Value + " : " + convertValue + "\n";
			}
			
			// The end date is built from the label period's year, month and day only; the time of
			// day is dropped.
			Logic.NFeature.NItem.Period period = logicItem.Equip.GetLabelPeriod();
			string endTime = string.Format("유효기간 : {0}년 {1}월 {2}일까지", period.EndTime.Year, period.EndTime.Month, period.EndTime.Day);
			
			field.MasterPiece.Control.ItemName.Enable();
			field.MasterPiece.Control.ItemName.SetText(itemName, false);
			
			field.MasterPiece.Control.ItemDesc.Enable();
			field.MasterPiece.Control.ItemDesc.SetText(optionDesc + endTime, false);
			
			// Only the NPC that matches the label type is enabled and initialized; any other type
			// enables none.
			if (logicItem.Equip.LabelFlyweight.eType == Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight.EType.Red)
			{
				field.MasterPiece.Control.NpcRed.Enable();
				field.MasterPiece.Control.NpcRed.Initialize();
			}
			else if (logicItem.Equip.LabelFlyweight.eType == Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight.EType.Black)
			{
				field.MasterPiece.Control.NpcBlack.Enable();
				field.MasterPiece.Control.NpcBlack.Initialize();
			}
			else if (logicItem.Equip.LabelFlyweight.eType == Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight.EType.Master)
			{
				field.MasterPiece.Control.NpcMaster.Enable();
				field.MasterPiece.Control.NpcMaster.Initialize();
			}
		}
		
		/// <summary>
		/// Turns off all three label effects and shows the result label icon of ResultItem.
		/// ResultItem must be an equip item with a non-null LabelFlyweight, or the icon lookup
		/// throws.
		/// </summary>
		public static void FinishedLabelEffect()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			field.MasterPiece.Control.LabelEffectRed.Disable();
			field.MasterPiece.Control.LabelEffectBlack.Disable();
			field.MasterPiece.Control.LabelEffectMaster.Disable();
			
			Logic.NFeature.Item item = field.MasterPiece.ResultItem;
			field.MasterPiece.Control.LabelIcon.Enable();
			field.MasterPiece.Control.LabelIcon.SetSprite(item.Equip.LabelFlyweight.ResultIconName.Value, false);
		}
	}
}
