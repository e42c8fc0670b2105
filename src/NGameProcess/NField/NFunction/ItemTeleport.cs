namespace NGameProcess.NField.NFunction
{
    using EType = NGameObject.NControl.ItemTeleportPopup.EType;
    using NHandlerSet = NGameProcess.NField.NHandler.NControl.NItemTeleportPopup;

    /// <summary>
    /// The teleport item's popup (Field.ItemTeleportPopup): the question before teleporting with
    /// the item chosen on the road map, or the reason it cannot be used. Its confirm handler
    /// checks the destination again and sends the request.
    /// </summary>
    public static class ItemTeleport
    {
        /// <summary>
        /// Asks before teleporting to the destination: without a teleport item there is nothing
        /// to use, and an item still cooling down shows its remaining time.
        /// </summary>
        public static void OpenPopup(Logic.NFeature.Item item, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight toDummy, bool isStarForce, string starForcePortalName)
        {
            EType type = EType.WorldMapConfirm;
            if (null == item)
                type = EType.NoneItem;
            else if (NGameObject.NObject.Static.Instance.Field.ItemCoolTIme.IsProgress(item.Base.Flyweight.Index))
                type = EType.WorldMapCoolTime2;

            NGameObject.NObject.NField.NControl.ItemTeleportPopup popup = Load(type);
            popup.logicItem = item;
            popup.ToWorld = toWorld;
            popup.ToDummy = toDummy;
            popup.isStarForce = isStarForce;
            popup.starForcePortalName = starForcePortalName;
            if (null != popup.Control)
                Draw(popup);
        }

        /// <summary>
        /// Shows why the teleport cannot be done.
        /// </summary>
        public static void OpenPopup(EType type)
        {
            NGameObject.NObject.NField.NControl.ItemTeleportPopup popup = Load(type);
            if (null != popup.Control)
                Draw(popup);
        }

        // The popup that is open, or a new one; either shows the given panel once it is loaded.
        private static NGameObject.NObject.NField.NControl.ItemTeleportPopup Load(EType type)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.ItemTeleportPopup)
                field.ItemTeleportPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemTeleportPopup>.Load(LoadComplete);
            field.ItemTeleportPopup.Type = type;
            return field.ItemTeleportPopup;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.ItemTeleportPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemTeleportPopup);

            NGameObject.NControl.ItemTeleportPopup control = objectControl.Control;
            control.WorldMapConfirm.BtnConfirm.Handler = new NHandlerSet.Confirm();
            control.WorldMapConfirm.BtnCancel.Handler = new NHandlerSet.Cancel();
            control.WorldMapPeriodConfirm.BtnConfirm.Handler = new NHandlerSet.PeriodConfirm();
            control.WorldMapPeriodConfirm.BtnCancel.Handler = new NHandlerSet.PeriodCancel();
            control.WorldMapCoolTime1.BtnConfirm.Handler = new NHandlerSet.Cancel();
            control.WorldMapCoolTime1.BtnCancel.Handler = new NHandlerSet.Cancel();
            control.WorldMapCoolTime2.BtnConfirm.Handler = new NHandlerSet.Cancel();
            control.NoneItem.BtnConfirm.Handler = new NHandlerSet.Cancel();
            control.ImpossiblePlace.BtnConfirm.Handler = new NHandlerSet.Cancel();
            control.CurrentWorld.BtnConfirm.Handler = new NHandlerSet.Cancel();
            control.ImpossibleLevel.BtnConfirm.Handler = new NHandlerSet.Cancel();
            control.Enable(true);

            Draw(objectControl);
        }

        private static void Draw(NGameObject.NObject.NField.NControl.ItemTeleportPopup popup)
        {
            NGameObject.NControl.ItemTeleportPopup control = popup.Control;
            control.SetType(popup.Type);
            if (EType.WorldMapConfirm != popup.Type || null == popup.ToWorld)
                return;

            // The destination is the star force portal chosen on the map, else the world.
            string destination = popup.starForcePortalName;
            if (false == popup.isStarForce || string.IsNullOrEmpty(destination))
            {
                ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight world = popup.ToWorld.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                destination = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(world.WorldName);
            }
            control.WorldMapConfirm.TextDestination.SetText(destination);
        }

        public static void ClosePopup()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemTeleportPopup>.Unload(field.ItemTeleportPopup);
            field.ItemTeleportPopup = null;
        }

        /// <summary>
        /// Every frame of the teleport item's cool time: the open popup shows the seconds left.
        /// </summary>
        public static void UpdateCoolTime(long remainTick)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.ItemTeleportPopup || null == field.ItemTeleportPopup.Control)
                return;

            string remain = ((remainTick + 999) / 1000).ToString();
            field.ItemTeleportPopup.Control.WorldMapCoolTime1.TextCoolTime.SetText(remain);
            field.ItemTeleportPopup.Control.WorldMapCoolTime2.TextCoolTime.SetText(remain);
        }

        /// <summary>
        /// The item's cool time ended or was cancelled: it is forgotten, and a popup waiting on it
        /// asks the teleport question.
        /// </summary>
        public static void UnRegistCoolTime(int itemIndex)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.ItemCoolTIme.Unregist(itemIndex);

            NGameObject.NObject.NField.NControl.ItemTeleportPopup popup = field.ItemTeleportPopup;
            if (null == popup || null == popup.logicItem || itemIndex != popup.logicItem.Base.Flyweight.Index)
                return;
            if (EType.WorldMapCoolTime1 != popup.Type && EType.WorldMapCoolTime2 != popup.Type)
                return;

            popup.Type = EType.WorldMapConfirm;
            if (null != popup.Control)
                Draw(popup);
        }
    }
}
