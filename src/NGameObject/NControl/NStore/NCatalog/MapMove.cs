namespace NGameObject.NControl.NStore.NCatalog
{
    /// <summary>
    /// Catalog page that sends the player to the hair shop or the beauty shop place.
    /// </summary>
    public class MapMove : ICatalog
    {
        public ushort HairShopPlaceIndex;
        public ushort BeautyShopPlaceIndex;

        public override void Initialize(bool swap)
        {
            this.gameObject.SetActive(false);
        }

        public override void BackButtonEvent()
        {
            this.gameObject.SetActive(false);
        }
    }
}
