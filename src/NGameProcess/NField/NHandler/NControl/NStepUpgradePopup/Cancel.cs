/*
 * Forwards the release of the step upgrade popup's cancel button to the step upgrade function's
 * cancel handler; the other callbacks are empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NStepUpgradePopup
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NResource.NUI;

    public class Cancel : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NFunction.StepUpgrade.CancelHandler();
        }
    }
}
