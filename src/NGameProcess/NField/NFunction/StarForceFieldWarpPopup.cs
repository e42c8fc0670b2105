/*
 * Two popups are each loaded once and held on Field. The list, built in LoadComplete from the
 * world table, shows one row per world with star force. The confirmation keeps the world index
 * chosen in OpenConfirmPopup on its object, where its confirm handler can reach it. The close
 * methods unload whatever is held and set the field to null, so the next open loads anew.
 */
namespace NGameProcess.NField.NFunction
{
	using NHandlerSet = NGameProcess.NField.NHandler.NControl.NStarForceFieldWarpPopup;

	/// <summary>
	/// The list of star force fields the player can warp to (Field.StarForceFieldWarpPopup) and
	/// the question before the warp (Field.StarForceFieldWarpConfirmPopup); null means closed.
	/// </summary>
	public static class StarForceFieldWarpPopup
	{
		public static void OpenPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A second request while the list is open is ignored.
			if (null != field.StarForceFieldWarpPopup)
				return;

			field.StarForceFieldWarpPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StarForceFieldWarpPopup>.Load(LoadComplete);
		}

		/// <summary>
		/// One row per world that needs star force, in table order.
		/// </summary>
		private static void LoadComplete(NGameObject.NObject.NField.NControl.StarForceFieldWarpPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.StarForceFieldWarpPopup);

			NGameObject.NControl.StarForceFieldWarpPopup control = objectControl.Control;
			control.CloseButton.Handler = new NHandlerSet.Close();

			// Rows left over from before are removed, so the list holds only this pass's worlds.
			control.FieldList.RemoveAll();
			foreach (ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight clientWorld in ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.BinaryContainer)
			{
				Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = clientWorld.Logic;
				// Worlds are skipped when they have no logic part, when their star force data is
				// null, or when their count is zero or below.
				if (null == world || world.StarForce.Null || 0 >= world.StarForce.Count)
					continue;

				// The world's display name is looked up in the language table by its name key.
				string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(clientWorld.WorldName);

				UIBase.NObject.NList.UIListItem item = control.FieldList.Add(new UIBase.NComponent.NList.ListItem(), false);
				NGameObject.NControl.NStarForceFieldWarpPopup.StarForceFieldWarpPopupItem row = item.GetComponent<NGameObject.NControl.NStarForceFieldWarpPopup.StarForceFieldWarpPopupItem>();
				// Each row receives the name, the star force count, the recommended level and the
				// world's index.
				row.SetItem(name, world.StarForce.Count, world.StarForce.RecommendationLevel, world.Index);
			}
			// The list position is reset only after all rows have been added.
			control.FieldList.ResetPosition();
			control.Enable(true);
		}

		public static void ClosePopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StarForceFieldWarpPopup>.Unload(field.StarForceFieldWarpPopup);
			field.StarForceFieldWarpPopup = null;
		}

		/// <summary>
		/// Asks before warping to the field of the given world index; the confirm button sends it.
		/// </summary>
		public static void OpenConfirmPopup(ushort flyweightIndex)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// While a confirmation is open, a new request is ignored and the first index is kept.
			if (null != field.StarForceFieldWarpConfirmPopup)
				return;

			field.StarForceFieldWarpConfirmPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StarForceFieldWarpConfirmPopup>.Load(LoadCompleteConfirm);
			// The index is stored right after Load returns, before the control has loaded.
			field.StarForceFieldWarpConfirmPopup.flyweightIndex = flyweightIndex;
		}

		private static void LoadCompleteConfirm(NGameObject.NObject.NField.NControl.StarForceFieldWarpConfirmPopup objectControl)
		{
			// The confirm button sends the warp and the cancel button dismisses it; both handlers
			// are attached once the control has loaded.
			objectControl.Control.ConfirmButton.Handler = new NHandlerSet.Confirm();
			objectControl.Control.CancelButton.Handler = new NHandlerSet.Cancel();
			objectControl.Control.Enable(true);
		}

		public static void CloseConfirmPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.StarForceFieldWarpConfirmPopup>.Unload(field.StarForceFieldWarpConfirmPopup);
			field.StarForceFieldWarpConfirmPopup = null;
		}
	}
}
