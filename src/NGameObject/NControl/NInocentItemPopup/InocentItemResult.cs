namespace NGameObject.NControl.NInocentItemPopup
{
    /// <summary>
    /// Result view of the innocence scroll popup.
    /// </summary>
    public class InocentItemResult : UnityEngine.MonoBehaviour
    {
    }
}
