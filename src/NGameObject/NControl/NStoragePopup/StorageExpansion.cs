namespace NGameObject.NControl.NStoragePopup
{
    public class StorageExpansion : UnityEngine.MonoBehaviour
    {
    }
}
