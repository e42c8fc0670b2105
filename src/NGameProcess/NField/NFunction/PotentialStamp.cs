/*
 * Builds and refreshes the UI for applying a potential stamp to equipment, in the same shape as
 * the scroll flow. OpenItemSelect loads the item-selection window once and records the stamp item
 * number on the shared Field. The load callback lists equipped and bagged items that are valued
 * and have at most two potential options, and AddList builds each row with its formatted options.
 * Success redraws the open stamp window from its stored LogicItem, marking options past the second
 * in orange, and does nothing when that window is closed.
 */
using System;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NLanguage;
using Logic.NFeature;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NPotential;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NCommon;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
using NGameProcess.NField.NHandler.NControl.NPotentialStamp.NItemSelect;
using Swift.Infra;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using UnityEngine;


namespace NGameProcess.NField.NFunction
{
	public class PotentialStamp
	{
		/// <summary>
		/// Returns at once if a selection window is already present on the Field, so only one is
		/// ever loaded at a time.
		/// </summary>
		public static void OpenItemSelect( ulong stampItemNo )
		{
			var field = Static.Instance.Field;
			if( field.PotentialStampItemSelect != null )
				return;

			field.PotentialStampItemSelect = Loader<PotentialStampItemSelect>.Load( LoadCompletePotentialStampItemSelect );
			// The number is kept on the control; the load callback below builds the list without
			// reading it.
			field.PotentialStampItemSelect.stampItemNo = stampItemNo;
		}

		private static void LoadCompletePotentialStampItemSelect( PotentialStampItemSelect objectControl )
		{
			Field field = Static.Instance.Field;
			// The loaded control must be the one OpenItemSelect stored on the Field, because
			// everything below reaches it only through the Field.
			Trace.Assert( objectControl == field.PotentialStampItemSelect );

			field.PotentialStampItemSelect.Control.CloseButton.Handler = new Close();
			field.PotentialStampItemSelect.Control.Enable( true );
			field.PotentialStampItemSelect.Control.DescEmpty.Disable();

			// 착용하고 있는 아이템 리스트에 등록
			foreach( var slot in Logic.Static.Entity.User.Property.Suit.SlotTree )
			{
				var item = slot.Value.Item;
				if( !item.Equip.GetValued() )
					continue;

				// Items with more than two potential options are skipped, so the list holds only
				// items with zero, one or two options. For example, an item with three options
				// never appears.
				if( item.Equip.PotentialOptionTree.Count > 2 )
					continue;
						
				AddList( item );
			}

			// 소지하고 있는 아이템 리스트에 등록
			foreach( var sort in Logic.Static.Entity.User.Bag.SortTree )
			{
				var flyweight = sort.Key;
				// Bag groups are keyed by flyweight, and groups without equip data are skipped
				// whole before any of their items are looked at.
				if( flyweight.Equip.Null )
					continue;

				// Each bag item goes through the same valued and option-count checks as the
				// equipped loop above.
				foreach( var item in sort.Value )
				{
					if( !item.Equip.GetValued() )
						continue;

					if( item.Equip.PotentialOptionTree.Count > 2 )
						continue;

					AddList( item );
				}
			}

			// The empty-list text hidden at the start is shown again only when neither loop added
			// a row.
			if( field.PotentialStampItemSelect.Control.List.Count == 0 )
				field.PotentialStampItemSelect.Control.DescEmpty.Enable();
		}

		/// <summary>
		/// Adds one row to the selection list, stores the logic item in it and fills icon, grade,
		/// description, equipped marker and option rows. Unlike the scroll version, the icon is set
		/// with SetSprite rather than a custom size.
		/// </summary>
		private static void AddList( Logic.NFeature.Item logicItem )
		{
			Field field = Static.Instance.Field;
			var staticItemTable = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			UIListItem uiListItem = field.PotentialStampItemSelect.Control.List.Add( new ListItem(), true );
			NGameObject.NControl.NPotentialStamp.ListItem listItem = uiListItem as NGameObject.NControl.NPotentialStamp.ListItem;

			listItem.LogicItem = logicItem;

			listItem.Icon.SetSprite( staticItemTable.IconName, false );

			var grade = staticItemTable.Equip.Grade;
			listItem.ItemGrade.SetSprite( grade.IconName.Value, false );

			var potentialGrade = logicItem.Equip.GetPotentialGrade();
			var potentialGradeTable = PotentialGrade.Static.Instance.IndexContainer[ potentialGrade ];

			listItem.PotentialGrade.SetSprite( potentialGradeTable.IconName, false );

			var title = Language.Static.Instance.GetMessage("Potential_Common_PotentialTitle");
			// Only Rare, Epic and Unique grade types set the description text; any other type
			// leaves it as it was.
			if( potentialGradeTable.type == PotentialGrade.Type.Rare )
				listItem.Desc.SetText( TextColor.Rare + title, false );
			else if( potentialGradeTable.type == PotentialGrade.Type.Epic )
				listItem.Desc.SetText( TextColor.Epic + title, false );
			else if( potentialGradeTable.type == PotentialGrade.Type.Unique )
				listItem.Desc.SetText( TextColor.Unique + title, false );

			// The equipped marker is on when the item's number is a key of the suit's slot tree.
			if( Logic.Static.Entity.User.Property.Suit.SlotTree.ContainsKey( logicItem.Base.ItemNo ) )
				listItem.IsEquiped.gameObject.SetActive( true );
			else
				listItem.IsEquiped.gameObject.SetActive( false );

			// 잠재옵션 데이터 생성
			int index = 0;
			// All option rows are hidden first, so rows beyond the item's option count stay
			// hidden.
			foreach( var optionItem in listItem.listOption )
				optionItem.gameObject.SetActive( false );

			foreach( var pair in logicItem.Equip.PotentialOptionTree )
			{
				var optionIndex = pair.Key;
				var optionValue = pair.Value;

				// Each option is resolved in a chain: its index gives the option table entry, the
				// entry's code string gives the label, and the label's number-format strategy
				// turns the raw value into text.
				var optionInfo = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( optionIndex );
				var optionCode = optionInfo.Code.Value;

				var optionLabel = OptionLabel.Static.Instance.Container.SearchCode( optionCode );

				var strategy = optionLabel.UINumberFormat.Value as IStrategy;
				string value = string.Empty;

				// The code string is parsed into the enum matching SortType, and Enum.Parse throws
				// if the code is not a member name. A SortType other than these three leaves value
				// empty.
				if( optionInfo.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer )
				{
					var convertType = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)Enum.Parse( typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), optionCode );
					value = strategy.GetConvertValue( convertType, optionValue );
				}
				else if( optionInfo.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent )
				{
					var convertType = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)Enum.Parse( typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), optionCode );
					value = strategy.GetConvertValue( convertType, optionValue );
				}
				else if( optionInfo.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill )
				{
					var convertType = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)Enum.Parse( typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), optionCode );
					value = strategy.GetConvertValue( convertType, optionValue );
				}

				// Rows are filled in the tree's enumeration order, one slot per option.
				listItem.listOption[ index ].gameObject.SetActive( true );
				listItem.listOption[ index ].Type.SetText( TextColor.Gray + optionLabel.Label.Value, false );
				listItem.listOption[ index ].Value.SetText( TextColor.Gray + value, false );
				index++;
			}

			listItem.Select.Handler = new Select();
		}

		/// <summary>
		/// After a stamp use, disables the use button, enables confirm and shows the change button
		/// in its basic state. It then rebuilds the option rows of the open stamp window.
		/// </summary>
		public static void Success( Logic.NFeature.Item item )
		{
			var field = Static.Instance.Field;

			// 잠재력 각인 창이 닫혀있으면 리턴
			if( field.PotentialStamp == null )
				return;

			int index = 0;

			var potentialStamp = field.PotentialStamp;
			var control = potentialStamp.Control;

			control.UseButton.Disable();
			control.ConfirmButton.Enable();
			control.ChangeButton.Basic.gameObject.SetActive( true );
			control.ChangeButton.Active.gameObject.SetActive( false );

			foreach( var optionItem in control.listOption )
				optionItem.gameObject.SetActive( false );

			// Rows are rebuilt from the stamp window's stored LogicItem, so that object must
			// already hold the updated option tree when this runs.
			foreach( var pair in potentialStamp.LogicItem.Equip.PotentialOptionTree )
			{
				var optionIndex = pair.Key;
				var optionValue = pair.Value;

				var optionInfo = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( optionIndex );
				var optionCode = optionInfo.Code.Value;

				var optionLabel = OptionLabel.Static.Instance.Container.SearchCode( optionCode );

				var strategy = optionLabel.UINumberFormat.Value as IStrategy;
				string value = string.Empty;

				// The value is formatted the same way as in AddList: the code string is parsed
				// into the enum matching SortType, and any other SortType leaves value empty.
				if( optionInfo.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer )
				{
					var convertType = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)Enum.Parse( typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), optionCode );
					value = strategy.GetConvertValue( convertType, optionValue );
				}
				else if( optionInfo.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent )
				{
					var convertType = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)Enum.Parse( typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), optionCode );
					value = strategy.GetConvertValue( convertType, optionValue );
				}
				else if( optionInfo.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill )
				{
					var convertType = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)Enum.Parse( typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), optionCode );
					value = strategy.GetConvertValue( convertType, optionValue );
				}

				// Rows at index 0 and 1 are gray and every later row is orange. For example, with
				// three options, rows 0 and 1 are gray and row 2 is orange.
				string color = TextColor.Gray;
				if( index >= 2 )
					color = TextColor.Orange;
				
				control.listOption[ index ].gameObject.SetActive( true );
				control.listOption[ index ].Type.SetText( color + optionLabel.Label.Value, false );
				control.listOption[ index ].Value.SetText( color + value, false );
				index++;
			}
		}
	}
}
