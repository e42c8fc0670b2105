using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// Asks before entering the beauty shop, with the shop's npc.
    /// </summary>
    public class BeautyShopEnterPopup : IControl
    {
        public CUIText NPCName;
        public CUIText Desc;
        public GameObject NPCAttachPoint;
        public GameObject BackgroundObject;
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
