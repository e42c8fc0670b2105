namespace NGameObject.NControl.NStore.NCatalog
{
    public class MainBanner : ICatalog
    {
    }
}
