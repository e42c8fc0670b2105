namespace NGameObject.NControl.NItemInfoPopupNew
{
    public abstract class AInnerPopup : UnityEngine.MonoBehaviour
    {
    }
}
