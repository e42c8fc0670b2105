namespace NGameObject.NControl.NStore.NCatalog.NPreview
{
    public class Cart : UnityEngine.MonoBehaviour
    {
    }
}
