/*
 * Forwards the release of the step upgrade popup's close button to the step upgrade function's
 * close handler; down, long press and hover do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NStepUpgradePopup
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NFunction.NUI;

    public class Close : IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NFunction.StepUpgrade.CloseHandler();
        }
    }
}
