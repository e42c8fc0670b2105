namespace NGameObject.NControl.NItemInfoPopup
{
    public class ConsumableInfoPopup : UnityEngine.MonoBehaviour
    {
    }
}
