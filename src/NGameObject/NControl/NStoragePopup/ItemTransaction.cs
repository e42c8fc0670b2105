using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStoragePopup
{
    /// <summary>
    /// Number pad that picks how many of an item go into or out of the storage.
    /// </summary>
    public class ItemTransaction : MonoBehaviour
    {
        public CUIText Description;
        public CUIText Count;

        public CUIButton Number0Button;
        public CUIButton Number1Button;
        public CUIButton Number2Button;
        public CUIButton Number3Button;
        public CUIButton Number4Button;
        public CUIButton Number5Button;
        public CUIButton Number6Button;
        public CUIButton Number7Button;
        public CUIButton Number8Button;
        public CUIButton Number9Button;
        public CUIButton DeleteButton;
        public CUIButton MaxButton;

        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
    }
}
