namespace NGameObject.NControl.NStoragePopup
{
    /// <summary>
    /// Asks before the storage is expanded; its buttons get their handlers from the storage code.
    /// </summary>
    public class StorageExpansion : UnityEngine.MonoBehaviour
    {
        public UIBase.NComponent.CUIButton ConfirmButton;
        public UIBase.NComponent.CUIButton CancelButton;
    }
}
