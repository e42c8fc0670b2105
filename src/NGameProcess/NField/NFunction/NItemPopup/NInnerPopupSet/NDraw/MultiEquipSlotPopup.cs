/*
 * Runs the popup that lists the multi-equip slots for rings or pendants. Open loads the popup
 * object into the shared Field and stores the item info on it. The loader then calls LoadComplete,
 * which reads that info back through the Field. LoadComplete enables the control, picks the ring
 * or pendant container from the item's part code and gives each slot a select handler. It then
 * fills the slots already used by the user's equipped items of the same part code. Close clears
 * the info, unloads the object and empties the Field slot.
 */
using UnityEngine;
using System.Collections.Generic;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl;
using NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw;
using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NMultiEquipSlotPopup;
using Flyweight = Logic.NTable.NFlyweight.NItem.Parts.Flyweight;

namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
	public class MultiEquipSlotPopup : IDrawInnerPopup
	{
		public			void				Open	( NGameObject.NControl.NItemPopup.NData.Info info )
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			// Only one popup is held at a time, so an Open while one is already held is ignored
			// and the first info stays.
			if ( null != field.ItemPopupMultiEquipSlotPopup )
				return;

			// LoadComplete reads Info through the Field rather than from the callback argument.
			field.ItemPopupMultiEquipSlotPopup = Loader< NGameObject.NObject.NField.NControl.ItemPopupMultiEquipSlotPopup >.Load( LoadComplete );
			field.ItemPopupMultiEquipSlotPopup.Info = info;
		}
		public			void				Close	()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			// Close does nothing when no popup is held or its control has not been loaded yet.
			if ( null == field.ItemPopupMultiEquipSlotPopup || null == field.ItemPopupMultiEquipSlotPopup.Control )
				return;

			field.ItemPopupMultiEquipSlotPopup.Info = null;
			Loader< NGameObject.NObject.NField.NControl.ItemPopupMultiEquipSlotPopup >.Unload( field.ItemPopupMultiEquipSlotPopup );
			// Clearing the Field slot lets the next Open load a fresh popup.
			field.ItemPopupMultiEquipSlotPopup = null;
		}
		
		/// <summary>
		/// Callback given to Loader.Load; the assert checks that the loaded object is the one Open
		/// stored in the Field.
		/// </summary>
		private	static	void			LoadComplete	( NGameObject.NObject.NField.NControl.ItemPopupMultiEquipSlotPopup objectControl )
		{
			Field field = NGameObject.NObject.Static.Instance.Field;

			Swift.Infra.Trace.Assert( objectControl == field.ItemPopupMultiEquipSlotPopup );

			NGameObject.NControl.ItemPopupMultiEquipSlotPopup control = field.ItemPopupMultiEquipSlotPopup.Control;

			// 활성화
			control.Enable( true );

			// 핸들러
			control.BtnClose.Handler = new BtnClose();

			// 현재 아이템에 따른 컨테이너 계산
			{
				// 아이템 파트
				Flyweight flyweight = field.ItemPopupMultiEquipSlotPopup.Info.ItemFeature.Base.Flyweight.Equip.Parts;

				NGameObject.NControl.ItemPopupMultiEquipSlotPopup.EType type = NGameObject.NControl.ItemPopupMultiEquipSlotPopup.EType.Pendant;
				NGameObject.NControl.NItemPopupMultiEquipSlotPopup.SlotContainer container = null;
				string		containerType = string.Empty;

				// Ring and Ring_Cash share the ring type and container, but keep separate
				// containerType values, so the fill loop below shows only equipped items with
				// exactly the same code.
				if( flyweight.Code.Value == "Ring")
				{
					type = NGameObject.NControl.ItemPopupMultiEquipSlotPopup.EType.Ring;
					container = control.RingContainer;
					containerType = "Ring";
				}
				else if( flyweight.Code.Value == "Ring_Cash")
				{
					type = NGameObject.NControl.ItemPopupMultiEquipSlotPopup.EType.Ring;
					container = control.RingContainer;
					containerType = "Ring_Cash";
				}
				else if( flyweight.Code.Value == "Pendant")
				{
					type = NGameObject.NControl.ItemPopupMultiEquipSlotPopup.EType.Pendant;
					container = control.PendantContainer;
					containerType = "Pendant";
				}
				else
				{
					Debug.LogError( "Unsuitable Parts / Code : " + flyweight.Code.Value );
				}

				// Update UI
				control.SetType( type );
				container.InitializeAllSlot();

				// select handler
				byte index = 0;
				// index counts from 0 in ArraySlot order, so each BtnSelect carries its slot's
				// position; the third slot gets 2.
				foreach ( NGameObject.NControl.NItemPopupMultiEquipSlotPopup.Slot eachSlot in container.ArraySlot )
				{
					eachSlot.BtnSelect.Handler = new BtnSelect( index, field.ItemPopupMultiEquipSlotPopup.Info.ItemFeature );
					index++;
				}

				// 슬롯 아이템 갱신
				Dictionary< ulong, Logic.NFeature.NProperty.Suit.Slot > SlotTree = Logic.Static.Entity.User.Property.Suit.SlotTree;
				foreach ( KeyValuePair< ulong, Logic.NFeature.NProperty.Suit.Slot > eachValue in SlotTree )
				{
					Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweightEachItem = eachValue.Value.Item.Base.Flyweight;

					// 타입이 일치하는가
					{
						Flyweight flyweightPartsEach = flyweightEachItem.Equip.Parts;

						// A Ring_Cash item is skipped here when the popup was opened for a plain
						// Ring, and the reverse.
						if ( flyweightPartsEach.Code.Value != containerType )
							continue;
					}

					ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight clientFlyweight = flyweightEachItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
					// The slot is looked up by the equipped item's Offset, not by the order of
					// SlotTree.
					NGameObject.NControl.NItemPopupMultiEquipSlotPopup.Slot slot = container.GetSlot( eachValue.Value.Offset );

					slot.BtnSelect.SetState( true, true );
					slot.Icon.SetSpriteCustomSize( clientFlyweight.IconName, 2.0f );

					// Default box sprite used when the client flyweight has no grade.
					string graderesourceName = "item_color_box01";
					if ( clientFlyweight.Equip.Grade != null )
						graderesourceName = clientFlyweight.Equip.Grade.IconName.Value;
					slot.Grade.SetSprite( graderesourceName, false );
				}
			}
		}
	}
}
