namespace NGameObject.NControl.NStoragePopup
{
    public class MoneyTransaction : UnityEngine.MonoBehaviour
    {
    }
}
