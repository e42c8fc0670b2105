/*
 * Builds and refreshes the UI for applying a potential scroll to equipment. OpenItemSelect loads
 * the item-selection window once and stores it and the scroll item on the shared Field. The load
 * callback then fills the list from equipped slots and bag items that pass the grade filter.
 * AddList builds one row per item, including its formatted potential options. Success is a
 * separate entry point that resets the potential window held in Field.PotentialScroll after a use,
 * and does nothing when that window is not open.
 */
using System;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NFeature;
using Logic.NTable.NFlyweight.NPotential;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NCommon;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NStrategy.NOptionLabel;
using NGameProcess.NField.NHandler.NControl.NPotentialScroll.NItemSelect;
using Swift.Infra;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using UnityEngine;


namespace NGameProcess.NField.NFunction
{
	public class PotentialScroll
	{
		/// <summary>
		/// Opening is skipped while a selection window already exists on the Field, so repeated
		/// calls never load a second one.
		/// </summary>
		public static void OpenItemSelect( Logic.NFeature.Item scrollItem )
		{
			var field = Static.Instance.Field;
			if( field.PotentialScrollItemSelect != null )
				return;

			field.PotentialScrollItemSelect = Loader<PotentialScrollItemSelect>.Load( LoadCompletePotentialScrollItemSelect );
			// The completion callback reads ScrollItem from the Field, so it depends on this
			// assignment having been made before the callback runs.
			field.PotentialScrollItemSelect.ScrollItem = scrollItem;
		}

		private static void LoadCompletePotentialScrollItemSelect( PotentialScrollItemSelect objectControl )
		{
			Field field = Static.Instance.Field;
			// The loaded control must be the one OpenItemSelect stored on the Field, because the
			// rest of this method reaches it only through the Field.
			Trace.Assert( objectControl == field.PotentialScrollItemSelect );

			field.PotentialScrollItemSelect.Control.CloseButton.Handler = new Close();
			field.PotentialScrollItemSelect.Control.Enable( true );

			var scrollItem = field.PotentialScrollItemSelect.ScrollItem;

			// 리스트 Desc
			field.PotentialScrollItemSelect.Control.DescEmpty.Disable();

			// 착용하고 있는 아이템 리스트에 등록
			foreach( var slot in Logic.Static.Entity.User.Property.Suit.SlotTree )
			{
				var item = slot.Value.Item;
				if( !item.Equip.GetValued() )
					continue;

				// An item qualifies when its current potential grade is below the scroll's grade
				// index and its potential table has an entry for that grade. For example, with a
				// scroll grade of 3, an item at grade 2 is listed if InfoTree has key 3, and an
				// item at grade 3 or above is skipped.
				var hasGrade = item.Equip.GetPotentialGrade();
				var maxGrade = scrollItem.Base.Flyweight.PotentialScroll.Grade.Index;

				if( hasGrade >= maxGrade ) // 잠재력 등급이 최대 보다 작다
					continue;

				if( item.Base.Flyweight.Equip.Potential.CodeRef.InfoTree.ContainsKey( maxGrade ) == false )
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

				// Each bag item goes through the same valued and grade checks as the equipped loop
				// above.
				foreach( var item in sort.Value )
				{
					if( !item.Equip.GetValued() )
						continue;

					var hasGrade = item.Equip.GetPotentialGrade();
					var maxGrade = scrollItem.Base.Flyweight.PotentialScroll.Grade.Index;

					if( hasGrade >= maxGrade ) // 잠재력 등급이 최대 보다 작다
						continue;

					if( item.Base.Flyweight.Equip.Potential.CodeRef.InfoTree.ContainsKey( maxGrade ) == false )
						continue;

					AddList( item );
				}
			}

			// The empty-list text hidden at the start is shown again only when no item passed the
			// filters.
			if( field.PotentialScrollItemSelect.Control.List.Count == 0 )
				field.PotentialScrollItemSelect.Control.DescEmpty.Enable();
		}

		/// <summary>
		/// Adds one row to the selection list and fills it from the item's static table and its
		/// potential options. The row stores the logic item in LogicItem and gets a Select handler.
		/// </summary>
		private static void AddList( Logic.NFeature.Item logicItem )
		{
			Field field = Static.Instance.Field;
			var staticItemTable = logicItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			UIListItem uiListItem = field.PotentialScrollItemSelect.Control.List.Add( new ListItem(), true );
			NGameObject.NControl.NPotentialScroll.ListItem listItem = uiListItem as NGameObject.NControl.NPotentialScroll.ListItem;

			listItem.LogicItem = logicItem;

			listItem.Icon.SetSpriteCustomSize( staticItemTable.IconName, 2 );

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

				// The code string is parsed into the enum matching the option's SortType, and
				// Enum.Parse throws if the code is not a member name. A SortType other than these
				// three leaves value empty.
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
		/// After a use, disables the use button, enables confirm, and shows the change button in
		/// its basic state. It also hides every option row behind the unvalued marker and sets the
		/// grade icon to the item's current grade.
		/// </summary>
		public static void Success( Logic.NFeature.Item item )
		{
			var field = Static.Instance.Field;

			// 잠재력 장착 창이 닫혀있으면 리턴
			if( field.PotentialScroll == null )
				return;

			var potentialScroll = field.PotentialScroll;
			var control = potentialScroll.Control;

			control.UseButton.Disable();
			control.ConfirmButton.Enable();
			control.ChangeButton.Basic.gameObject.SetActive( true );
			control.ChangeButton.Active.gameObject.SetActive( false );

			foreach( var optionItem in control.listOption )
				optionItem.gameObject.SetActive( false );

			control.Unvalued.gameObject.SetActive( true );

			var potentialGrade = item.Equip.GetPotentialGrade();
			var potentialGradeTable = PotentialGrade.Static.Instance.IndexContainer[ potentialGrade ];

			control.PotentialGrade.SetSprite( potentialGradeTable.IconName, false );
		}
	}
}
