/*
 * Holds confirm and cancel buttons for replacing pet equipment; SetBackButton pushes CancelButton
 * onto StackBackButton.
 */
using NBase.NObject.NFlyweight;
using NBase.NProcess.NPerform;

using UnityEngine;

namespace NGameObject.NControl
{
    public class PetEquipReplacePopup : IControl
    {
        public UIBase.NComponent.CUIButton ConfirmButton;
        public UIBase.NComponent.CUIButton CancelButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CancelButton);
        }
    }
}
