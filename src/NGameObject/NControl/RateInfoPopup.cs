/*
 * Shows a rate information popup with normal and special tabs, a title, an item list and a close
 * button. The close button is pushed as the back button target.
 */
using UnityEngine;

using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl
{
    public class RateInfoPopup : IControl
    {
        public GameObject NormalTab;
        public GameObject SpecialTab;

        public CUIText Title;
        public CUIButton NormalTabDisableButton;
        public CUIButton SpecialTabDisableButton;
        public CUIListNew ItemList;
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }
    }
}
