namespace NGameProcess.NField.NFunction.NItemInfoPopup
{
    /// <summary>
    /// The item info popup of the new format: one content popup per item category. Field.
    /// ItemInfoPopup holds it with the shown data; null means it is closed.
    /// </summary>
    public static class ItemInfoPopup
    {
        /// <summary>
        /// Shows the data; an open popup shows the new data instead.
        /// </summary>
        public static void Open(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.ItemInfoPopup)
            {
                field.ItemInfoPopup.infoData = infoData;
                Refresh();
                return;
            }

            field.ItemInfoPopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
            field.ItemInfoPopup.infoData = infoData;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemInfoPopup);

            objectControl.Control.Enable(true);
            Refresh();
        }

        /// <summary>
        /// Draws the kept data again, after the focused or compared item changed. A category the
        /// popup cannot show closes it.
        /// </summary>
        public static void Refresh()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.ItemInfoPopup || null == field.ItemInfoPopup.Control || null == field.ItemInfoPopup.infoData)
                return;

            if (false == field.ItemInfoPopup.Control.Open(field.ItemInfoPopup.infoData))
                Close();
        }

        /// <summary>
        /// Shows beside the popup the detail of one entry of its data (infoData.MultipleItemFlyweight).
        /// </summary>
        public static void MultipleOpen(NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.ItemInfoPopup || null == field.ItemInfoPopup.Control)
                return;

            field.ItemInfoPopup.Control.MultipleOpen(infoData);
        }

        /// <summary>
        /// Closes the detail shown by MultipleOpen; the popup itself stays.
        /// </summary>
        public static void MultipleClose()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.ItemInfoPopup || null == field.ItemInfoPopup.Control || null == field.ItemInfoPopup.infoData)
                return;

            field.ItemInfoPopup.Control.MultipleClose(field.ItemInfoPopup.infoData);
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.ItemInfoPopup)
                return;

            field.ItemInfoPopup.infoData = null;
            field.ItemInfoPopup.innerPopupInfoData = null;
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
            field.ItemInfoPopup = null;
        }
    }
}
