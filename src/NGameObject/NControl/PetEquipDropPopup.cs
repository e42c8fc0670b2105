/*
 * Holds confirm and cancel buttons for dropping pet equipment; SetBackButton pushes CancelButton
 * onto StackBackButton.
 */
using UnityEngine;

using NBase.NObject.NFlyweight;
using NBase.NProcess.NPerform;

namespace NGameObject.NControl
{
    public class PetEquipDropPopup : IControl
    {
        public UIBase.NComponent.CUIButton ConfirmButton;
        public UIBase.NComponent.CUIButton CancelButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CancelButton);
        }
    }
}
