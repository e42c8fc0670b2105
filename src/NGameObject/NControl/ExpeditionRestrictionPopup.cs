/*
 * Popup control with a message text and an OK button; SetBackButton pushes the OK button so back
 * presses act on it.
 */
using UnityEngine;

using NBase;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight.NSound;


namespace NGameObject.NControl
{
    public class ExpeditionRestrictionPopup : IControl
    {
        public CUIText textMessage;
        public CUIButton btnOK;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.btnOK);
        }
    }
}
