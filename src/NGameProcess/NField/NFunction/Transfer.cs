namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// The travel map of an NPC with transfers: one point per destination world group, touched to
	/// open the info popup (NHandler.NControl.NTransfer), and the notice after a completed transfer.
	/// </summary>
	public static class Transfer
	{
		/// <summary>
		/// Opens the travel map of the contacted NPC.
		/// </summary>
		public static void OpenMap(Logic.NFeature.IAgent agent)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.Transfer)
				return;

			field.Transfer = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Transfer>.Load(LoadComplete);
			field.Transfer.FocusNpc = agent as Logic.NFeature.NAgent.NPC;
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.Transfer objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.Transfer);

			NGameObject.NControl.Transfer control = objectControl.Control;
			control.CloseButton.Handler = new NHandler.NControl.NTransfer.CloseButton();
			control.InfoPopup.CancelButton.Handler = new NHandler.NControl.NTransfer.PopupCancel();
			control.InfoPopup.ConfirmButton.Handler = new NHandler.NControl.NTransfer.PopupConfirm();
			control.InfoPopup.CloseButton.Handler = new NHandler.NControl.NTransfer.PopupClose();
			control.InfoPopup.gameObject.SetActive(false);

			Logic.NFeature.NAgent.NPC npc = objectControl.FocusNpc;
			OpenMap(npc.Property.Dummy.Flyweight, npc.Property.World.Flyweight.WorldGroup.WorldGroupSet);
			control.Enable();
		}

		/// <summary>
		/// Draws the map of the group set and a point for every world group the NPC transfers to.
		/// </summary>
		public static void OpenMap(Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy, Logic.NTable.NFlyweight.NWorld.WorldGroupSet.Flyweight groupSet)
		{
			NGameObject.NObject.NField.NControl.Transfer transfer = NGameObject.NObject.Static.Instance.Field.Transfer;
			NGameObject.NControl.Transfer control = transfer.Control;

			if (null != groupSet)
			{
				ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Flyweight groupSetClient = groupSet.pair as ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Flyweight;
				transfer.TextureResource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(groupSetClient.RoadMapTextureRef.Flyweight.AssetFlyweight, null, LoadCompleteTexture, null, 200u);
			}

			System.Collections.Generic.List<Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight> transferList = dummy.Npc.TransferList;
			NGameObject.NControl.NTransfer.PointContainer container = control.PointContainer;
			container.Initialize(transferList.Count, container.rowGrid, container.columnGrid);

			Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight myGroup = Logic.Static.Entity.User.Property.World.Flyweight.WorldGroup;
			int myLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
			control.Arrow.gameObject.SetActive(false);

			foreach (Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight flyweight in transferList)
			{
				Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = flyweight.ToPlace.Flyweight.World;
				Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight group = world.WorldGroup;
				// One point per group: the first transfer to a group keeps it.
				if (transfer.PointTree.ContainsKey(group))
					continue;

				// The client row places the point: PositionY is the row, PositionX the column.
				ClientLogic.Table.NFlyweight.NWorld.Transfer.Flyweight position = flyweight.pair as ClientLogic.Table.NFlyweight.NWorld.Transfer.Flyweight;
				NGameObject.NControl.NTransfer.Point point = container.AddPoint(position.PositionY.Value, position.PositionX.Value);
				if (null == point)
					continue;

				ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight groupClient = group.pair as ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight;
				point.Name.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(groupClient.Title.Value), false);

				// The player's own group twinkles under the arrow; a group above the player's
				// level is grey.
				if (group.Equals(myGroup))
				{
					point.SetType(NGameObject.NControl.NTransfer.Point.EType.Twinkle);
					control.Arrow.gameObject.SetActive(true);
					control.Arrow.Play(false);
					control.Arrow.transform.localPosition = point.transform.localPosition;
				}
				else if (myLevel < world.RequiredLevel)
					point.SetType(NGameObject.NControl.NTransfer.Point.EType.Gray);
				else
					point.SetType(NGameObject.NControl.NTransfer.Point.EType.Blue);

				point.Button.Handler = new NHandler.NControl.NTransfer.TouchPoint(flyweight);
				transfer.PointTree.Add(group, point);
			}
		}

		private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource)
		{
			NGameObject.NObject.NField.NControl.Transfer transfer = NGameObject.NObject.Static.Instance.Field.Transfer;
			if (null == transfer || resource != transfer.TextureResource || null == transfer.Control)
				return;

			transfer.Control.Map.SetTexture(resource.Value, true);
			transfer.Control.Map.Texture.SetDimensions(NGameObject.NControl.Transfer.MAP_TEXTURE_WIDTH, NGameObject.NControl.Transfer.MAP_TEXTURE_HEIGHT);
		}

		/// <summary>
		/// Removes the points, so that the next OpenMap draws from scratch.
		/// </summary>
		public static void Clear()
		{
			NGameObject.NObject.NField.NControl.Transfer transfer = NGameObject.NObject.Static.Instance.Field.Transfer;
			transfer.PointTree.Clear();
			transfer.Control.PointContainer.Clear();
			transfer.Control.InfoPopup.gameObject.SetActive(false);
		}

		/// <summary>
		/// The notice shown on arriving through a transfer.
		/// </summary>
		public static void OpenMoveCompletePopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.TransferMoveCompletePopup)
				return;

			field.TransferMoveCompletePopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.TransferMoveCompletePopup>.Load(LoadCompleteMoveCompletePopup);
		}

		private static void LoadCompleteMoveCompletePopup(NGameObject.NObject.NField.NControl.TransferMoveCompletePopup objectControl)
		{
			objectControl.Control.ConfirmButton.Handler = new NHandler.NControl.NTransferMoveCompletePopup.Confirm();
			objectControl.Control.Enable();
		}

		public static void CloseMoveCompletePopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.TransferMoveCompletePopup>.Unload(field.TransferMoveCompletePopup);
			field.TransferMoveCompletePopup = null;
		}
	}
}
