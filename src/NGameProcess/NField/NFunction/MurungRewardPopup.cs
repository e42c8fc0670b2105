namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// The mulung dojo reward popup; the quick contents menu and the ranking open it.
    /// </summary>
    public static class MurungRewardPopup
    {
        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.MurungRewardPopup)
            {
                return;
            }

            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MurungRewardPopup>.Unload(field.MurungRewardPopup);
            field.MurungRewardPopup = null;
        }
    }
}
