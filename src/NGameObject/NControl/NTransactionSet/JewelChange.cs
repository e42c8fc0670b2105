namespace NGameObject.NControl.NTransactionSet
{
    /// <summary>
    /// Jewel change panel of the jewel change popup; its cancel button closes the popup.
    /// </summary>
    public class JewelChange : UnityEngine.MonoBehaviour
    {
        public UIBase.NComponent.CUIButton CancleButton;
    }
}
