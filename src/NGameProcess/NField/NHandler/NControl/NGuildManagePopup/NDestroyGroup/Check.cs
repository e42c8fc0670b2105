/*
 * Toggles one of the five confirmation checks in the guild disband section and updates the OK area
 * to match. The pressed button arrives through Temp.Key, and its state is flipped by reading
 * whether its Active object is shown. The OK and Close buttons are shown, and the disabled OK
 * hidden, only when the M, A, P, L and E buttons are all active. Any unchecked box reverses that.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NDestroyGroup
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

            NGameObject.NControl.NGuildManagePopup.DestroyGroup destroyGroup = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control.DestroyGroup as NGameObject.NControl.NGuildManagePopup.DestroyGroup;
            if (destroyGroup.MButton.Active.activeInHierarchy == true && destroyGroup.AButton.Active.activeInHierarchy == true && destroyGroup.PButton.Active.activeInHierarchy == true && destroyGroup.LButton.Active.activeInHierarchy == true && destroyGroup.EButton.Active.activeInHierarchy == true)
            {
                destroyGroup.OkDisableButton.gameObject.SetActive(false);

                destroyGroup.OkButton.gameObject.SetActive(true);
                destroyGroup.CloseButton.gameObject.SetActive(true);
                // Each click that reaches the all-checked state pushes CloseButton onto
                // StackBackButton again.
                NGameObject.NControl.StackBackButton.Push(destroyGroup.CloseButton);
            }
            else
            {
                destroyGroup.OkDisableButton.gameObject.SetActive(true);

                destroyGroup.OkButton.gameObject.SetActive(false);
                destroyGroup.CloseButton.gameObject.SetActive(false);
            }
        }
    }
}
