namespace NGameObject.NControl.NStore.NCatalog
{
    public class MapMove : ICatalog
    {
    }
}
