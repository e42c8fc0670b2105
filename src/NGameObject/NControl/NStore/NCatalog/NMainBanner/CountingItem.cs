namespace NGameObject.NControl.NStore.NCatalog.NMainBanner
{
    /// <summary>
    /// One dot under the main banner; its button is active for the banner on show.
    /// </summary>
    public class CountingItem : UIBase.NObject.NList.UIListItem
    {
        public UIBase.NComponent.CUIButton BtnSelect;
    }
}
