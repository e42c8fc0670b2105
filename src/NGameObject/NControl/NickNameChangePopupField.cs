/*
 * Groups the nickname change notice popup and change popup; SetBackButton pushes the cancel button
 * inside ChangePopup, so ChangePopup must be assigned first.
 */
using UnityEngine;
using UIBase.NComponent;


using NBase.NObject;
using NBase.NProcess.NPerform;

using NGameObject.NControl.NNicknameChangePopupField;

using Swift.Infra;

namespace NGameObject.NControl
{
    public class NickNameChangePopupField : IControl
    {
        public NicknameChangeNotifyPopup NotifyPopup;
        public NicknameChangePopup ChangePopup;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.ChangePopup.CancelButton);
        }
    }
}
