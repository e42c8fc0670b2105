/*
 * Popup control whose only widget is its confirm button, which is also pushed as the back-button
 * target.
 */
using UnityEngine;

using NBase;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight.NSound;


namespace NGameObject.NControl
{
    public class ExpeditionNotOpenPopup : IControl
    {
        public CUIButton BtnConfirm;
        
        public override void SetBackButton()
        {
            StackBackButton.Push(this.BtnConfirm);
        }
    }
}
