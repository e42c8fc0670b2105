namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// The mulung dojo reward info popup; the ranking popup opens it.
    /// </summary>
    public static class MurungRewardInfoPopup
    {
        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.MurungRewardInfoPopup)
            {
                return;
            }

            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MurungRewardInfoPopup>.Unload(field.MurungRewardInfoPopup);
            field.MurungRewardInfoPopup = null;
        }
    }
}
