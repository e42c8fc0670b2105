namespace NGameObject.NControl.NStore.NCatalog.NMainBanner
{
    /// <summary>
    /// One banner of the store's main banner strip; BannerIndex counts the banners shown.
    /// </summary>
    public class BannerItem : UIBase.NObject.NList.UIListItem
    {
        public int BannerIndex;
    }
}
