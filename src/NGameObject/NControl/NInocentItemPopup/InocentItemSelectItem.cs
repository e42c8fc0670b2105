namespace NGameObject.NControl.NInocentItemPopup
{
    /// <summary>
    /// Item selection view of the innocence scroll popup.
    /// </summary>
    public class InocentItemSelectItem : UnityEngine.MonoBehaviour
    {
    }
}
