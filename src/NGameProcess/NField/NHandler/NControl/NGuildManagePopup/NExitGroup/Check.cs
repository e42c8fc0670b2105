/*
 * Toggles one of the five confirmation checks in the guild leave section and updates the OK area
 * to match. The pressed button arrives through Temp.Key, and its state is flipped by reading
 * whether its Active object is shown. The OK and Close buttons are shown, and the disabled OK
 * hidden, only when the M, A, P, L and E buttons are all active.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NExitGroup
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

            NGameObject.NControl.NGuildManagePopup.ExitGroup exitGroup = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control.ExitGroup as NGameObject.NControl.NGuildManagePopup.ExitGroup;
            if (exitGroup.MButton.Active.activeInHierarchy == true && exitGroup.AButton.Active.activeInHierarchy == true && exitGroup.PButton.Active.activeInHierarchy == true && exitGroup.LButton.Active.activeInHierarchy == true && exitGroup.EButton.Active.activeInHierarchy == true)
            {
                exitGroup.OkDisableButton.gameObject.SetActive(false);

                exitGroup.OkButton.gameObject.SetActive(true);
                exitGroup.CloseButton.gameObject.SetActive(true);
                // Each click that reaches the all-checked state pushes CloseButton onto
                // StackBackButton again.
                NGameObject.NControl.StackBackButton.Push(exitGroup.CloseButton);
            }
            else
            {
                exitGroup.OkDisableButton.gameObject.SetActive(true);

                exitGroup.OkButton.gameObject.SetActive(false);
                exitGroup.CloseButton.gameObject.SetActive(false);
            }
        }
    }
}
