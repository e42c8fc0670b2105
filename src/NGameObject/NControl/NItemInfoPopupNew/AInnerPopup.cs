using static NGameObject.NObject.NField.NControl.ItemInfoPopup;

namespace NGameObject.NControl.NItemInfoPopupNew
{
    /// <summary>
    /// Base for the inner popups of the item info popup (such as the drop check); the popup picks
    /// one by its InnerPopups type and opens it with its data.
    /// </summary>
    public abstract class AInnerPopup : UnityEngine.MonoBehaviour
    {
        public abstract void Open(InnerPopupInfoData innerPopupInfoData);
    }
}
