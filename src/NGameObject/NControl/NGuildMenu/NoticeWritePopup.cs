/*
 * Popup for writing a guild notice. It holds the input and confirm widgets, the typed text, and
 * whether the post is new or an edit of an existing one.
 */
using UIBase.NComponent;

namespace NGameObject.NControl.NGuildMenu
{
    public class NoticeWritePopup : IControl
    {
        public CUIButton InputButton;
        public CUIText InputText;
        public CUIButton OkButton;
        public CUIButton CancelButton;

        public bool isNewWriteNotice { get; set; }
        public long ReWritenoticeNo { get; set; }
        public ulong ReWriteCharNo { get; set; }
        public string TextData;

        public override void SetBackButton()
        {
        }
    }
}
