namespace NGameObject.NControl.NStoragePopup
{
    public class ItemTransaction : UnityEngine.MonoBehaviour
    {
    }
}
