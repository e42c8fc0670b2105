namespace NGameObject.NControl.NStore.NCatalog
{
    public abstract class ICatalog : UnityEngine.MonoBehaviour
    {
    }
}
