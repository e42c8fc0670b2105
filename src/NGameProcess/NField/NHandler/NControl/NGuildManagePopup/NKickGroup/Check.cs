/*
 * Toggles one of the five confirmation checks in the member kick section and updates the OK area
 * to match. The pressed button arrives through Temp.Key, and its state is flipped by reading
 * whether its Active object is shown. The OK and Close buttons are shown, and the disabled OK
 * hidden, only when the M, A, P, L and E buttons are all active.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup
{
    public class Check : NBase.NObject.IHandler
    {
        public Check()
        {
        }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            UIBase.NComponent.CUIButton checkButton = UIBase.NComponent.Static.Instance.Temp.Key as UIBase.NComponent.CUIButton;
            if (checkButton.Active.activeInHierarchy == true)
                checkButton.SetState(false, true);
            else
                checkButton.SetState(true, true);

            NGameObject.NControl.NGuildManagePopup.KickGroup kickGroup = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control.KickGroup as NGameObject.NControl.NGuildManagePopup.KickGroup;
            if (kickGroup.MButton.Active.activeInHierarchy == true && kickGroup.AButton.Active.activeInHierarchy == true && kickGroup.PButton.Active.activeInHierarchy == true && kickGroup.LButton.Active.activeInHierarchy == true && kickGroup.EButton.Active.activeInHierarchy == true)
            {
                kickGroup.OkDisableButton.gameObject.SetActive(false);

                kickGroup.OkButton.gameObject.SetActive(true);
                kickGroup.CloseButton.gameObject.SetActive(true);
                // Each click that reaches the all-checked state pushes CloseButton onto
                // StackBackButton again.
                NGameObject.NControl.StackBackButton.Push(kickGroup.CloseButton);
            }
            else
            {
                kickGroup.OkDisableButton.gameObject.SetActive(true);

                kickGroup.OkButton.gameObject.SetActive(false);
                kickGroup.CloseButton.gameObject.SetActive(false);
            }
        }
    }
}
