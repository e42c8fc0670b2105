namespace NGameObject.NResource.NMonoBehaviour.NDownload
{
    public class Resource
    {
    }
}
