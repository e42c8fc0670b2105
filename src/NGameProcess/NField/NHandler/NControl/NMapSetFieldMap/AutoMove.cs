/*
 * Opens the auto-move popup for the place focused on the field map and, once it loads, chooses
 * between its auto-move and manual-move layouts. OnUp stops if a popup already exists or nothing
 * is focused. Otherwise it loads the popup and copies the focus point, focus dummy and star-force
 * data from the field map onto it. LoadComplete wires the popup's buttons and resolves a display
 * name for the target. It opens the auto-move layout only when the user's equipped suit includes a
 * vehicle. The second LoadComplete overload takes a raw loaded object, hands it to
 * Field.LoadCompleteUI, then repeats the setup.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;

using NGameProcess.NField.NFunction.NResource.NUI;

using ClientLogic.Table.NFlyweight.NItem;

using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NWorld;

using ClientLogic.Table.NFlyweight.NDummy;
using Logic.NFeature.NProperty;
using System.Collections.Generic;
using UnityEngine;
using Logic.NTable.NFlyweight.NWorld;
using Suit = Logic.NFeature.NProperty.Suit;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class AutoMove : IHandler
	{
		public AutoMove()
		{
		}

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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// Only one map-set popup exists at a time, so a press while one is open or loading
			// does nothing.
			if (field.MapSetPopup != null)
			{
				return;
			}


			Point focusPoint = field.FieldMap.FocusPoint;
			Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight focusDummy = field.FieldMap.FocusDummy;

			// Either a focused point or a focused dummy is enough to continue; only when both are
			// null is there nothing to move to.
			if ((focusPoint == null) && (focusDummy == null))
			{
				return;
			}

			field.MapSetPopup = Loader<MapSetPopup>.Load(new Loader<MapSetPopup>.LoadSuccess(LoadComplete));
			// LoadComplete reads these four values back from the popup, so they must be set on it
			// before that callback runs.
			field.MapSetPopup.FocusPoint = focusPoint;
			field.MapSetPopup.FocusDummy = focusDummy;
			field.MapSetPopup.IsStarForce = field.FieldMap.IsStarForce;
			field.MapSetPopup.StarForcePortalName = field.FieldMap.StarForcePortalName;
		}


		private void LoadComplete(MapSetPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			// The callback must hand back the same popup stored in Field.MapSetPopup, since every
			// step below goes through that field.
			Swift.Infra.Trace.Assert(objectControl == field.MapSetPopup);

			// Buttons for both layouts are wired first because the layout is chosen further down.
			// The manual layout's move button gets a Guide handler rather than Move.
			field.MapSetPopup.Control.AutoMoveSet.MoveButton.Handler = new NMapSetPopup.Move();
			field.MapSetPopup.Control.AutoMoveSet.CancelButton.Handler = new NMapSetPopup.Cancel();
			field.MapSetPopup.Control.ManuallyMoveSet.MoveButton.Handler = new NMapSetPopup.Guide();
			field.MapSetPopup.Control.ManuallyMoveSet.CancelButton.Handler = new NMapSetPopup.Cancel();
			field.MapSetPopup.Control.ConfirmButton.Handler = new NMapSetPopup.Confirm();

			// The dummy's language key takes priority over the point's world name when both are
			// set; with neither set, the place text stays empty.
			string focusPlace = "";

			if (field.MapSetPopup.FocusDummy != null)
			{
				ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyBinaryFlyweight = field.MapSetPopup.FocusDummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

				focusPlace = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dummyBinaryFlyweight.Language);
			}
			else if (field.MapSetPopup.FocusPoint != null)
			{
				ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldBinaryFlyweight = field.MapSetPopup.FocusPoint.WorldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;

				focusPlace = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(worldBinaryFlyweight.WorldName);
			}

			Suit suitEntity = Logic.Static.Entity.User.Property.Suit;

			bool isExistsVehicle = false;

			// A vehicle exists if any equipped slot's item has a non-null Vehicle entry. The loop
			// runs through every slot, but the flag only ever turns true.
			foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> keyValuePair in suitEntity.SlotTree)
			{
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight slotItemBinaryFlyweight = keyValuePair.Value.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

				if (slotItemBinaryFlyweight.Vehicle.Null == false)
				{
					isExistsVehicle = true;
				}
			}
			// When no slot item carries a vehicle, a set-item vehicle on the suit also counts.
			if (isExistsVehicle == false)
			{
				if (suitEntity.SetItemVehicle != null)
				{
					isExistsVehicle = true;
				}
			}

			if (isExistsVehicle == false)
			{
				field.MapSetPopup.Control.Open(NGameObject.NControl.MapSetPopup.EType.ManuallyMove);

				// For a star-force target the portal name replaces the focus place text.
				if (field.MapSetPopup.IsStarForce == false)
				{
					field.MapSetPopup.Control.ManuallyMoveToPlace.SetText(focusPlace, false);
				}
				else
				{
					field.MapSetPopup.Control.ManuallyMoveToPlace.SetText(field.MapSetPopup.StarForcePortalName, false);
				}
				// In this overload the common font is applied only in the manual layout branch.
				Common.SetFont(field.MapSetPopup.Control);
			}
			else
			{
				field.MapSetPopup.Control.Open(NGameObject.NControl.MapSetPopup.EType.AutoMove);

				if (field.MapSetPopup.IsStarForce == false)
				{
					field.MapSetPopup.Control.AutoMoveToPlace.SetText(focusPlace, false);
				}
				else
				{
					field.MapSetPopup.Control.AutoMoveToPlace.SetText(field.MapSetPopup.StarForcePortalName, false);
				}
			}
		}

		/// <summary>
		/// Unlike the typed overload, this one looks for a vehicle only among slot items and does
		/// not check the suit's set-item vehicle. It also applies the common font in both layouts.
		/// </summary>
		private void LoadComplete(Object obj, NGameObject.NResource.IContext context)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			field.LoadCompleteUI(obj, context);

			field.MapSetPopup.Control.AutoMoveSet.MoveButton.Handler = new NMapSetPopup.Move();
			field.MapSetPopup.Control.AutoMoveSet.CancelButton.Handler = new NMapSetPopup.Cancel();
			field.MapSetPopup.Control.ManuallyMoveSet.MoveButton.Handler = new NMapSetPopup.Guide();
			field.MapSetPopup.Control.ManuallyMoveSet.CancelButton.Handler = new NMapSetPopup.Cancel();
			field.MapSetPopup.Control.ConfirmButton.Handler = new NMapSetPopup.Confirm();

			string focusPlace = "";

			if (field.MapSetPopup.FocusDummy != null)
			{
				ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyBinaryFlyweight = field.MapSetPopup.FocusDummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;

				focusPlace = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dummyBinaryFlyweight.Language);
			}
			else if (field.MapSetPopup.FocusPoint != null)
			{
				ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldBinaryFlyweight = field.MapSetPopup.FocusPoint.WorldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;

				focusPlace = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(worldBinaryFlyweight.WorldName);
			}

			Suit suitEntity = Logic.Static.Entity.User.Property.Suit;

			bool isExistsVehicle = false;
			
			foreach (KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> keyValuePair in suitEntity.SlotTree)
			{
				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight slotItemBinaryFlyweight = keyValuePair.Value.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

				if (slotItemBinaryFlyweight.Vehicle.Null == false)
				{
					isExistsVehicle = true;
				}
			}

			if (isExistsVehicle == false)
			{
				field.MapSetPopup.Control.Open(NGameObject.NControl.MapSetPopup.EType.ManuallyMove);

				if (field.MapSetPopup.IsStarForce == false)
				{
					field.MapSetPopup.Control.ManuallyMoveToPlace.SetText(focusPlace, false);
				}
				else
				{
					field.MapSetPopup.Control.ManuallyMoveToPlace.SetText(field.MapSetPopup.StarForcePortalName , false);
				}
				Common.SetFont(field.MapSetPopup.Control);

			}
			else
			{
				field.MapSetPopup.Control.Open(NGameObject.NControl.MapSetPopup.EType.AutoMove);
				if (field.MapSetPopup.IsStarForce == false)
				{
					field.MapSetPopup.Control.AutoMoveToPlace.SetText(focusPlace, false);
				}
				else
				{
					field.MapSetPopup.Control.AutoMoveToPlace.SetText(field.MapSetPopup.StarForcePortalName, false);
				}
				Common.SetFont(field.MapSetPopup.Control);
			}
		}
	}
}
