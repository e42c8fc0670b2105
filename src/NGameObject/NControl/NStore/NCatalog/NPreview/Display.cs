namespace NGameObject.NControl.NStore.NCatalog.NPreview
{
    public class Display : UnityEngine.MonoBehaviour
    {
    }
}
