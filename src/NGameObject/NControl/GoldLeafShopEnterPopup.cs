/*
 * Entry prompt for the gold-leaf shop, holding an NPC attach point, a background, name and
 * description labels, and confirm, cancel and close buttons.
 */
#region

using UIBase.NComponent;
using UnityEngine;

#endregion

namespace NGameObject.NControl
{
    public class GoldLeafShopEnterPopup : IControl
    {
        public GameObject NPCAttachPoint;
        public GameObject BackgroundObject;
        public CUIText NPCName;
        public CUIText Desc;
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        public CUIButton CloseButton;

        /// <summary>
        /// Back maps to CancelButton, not CloseButton.
        /// </summary>
        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }

        public override void SetTutorial()
        {
        }
    }
}
