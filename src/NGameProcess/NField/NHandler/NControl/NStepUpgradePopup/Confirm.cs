/*
 * Keeps the item given at construction. On release it calls the step upgrade function's confirm
 * handler, which takes no arguments, so which item is confirmed is decided there.
 */
namespace NGameProcess.NField.NHandler.NControl.NStepUpgradePopup
{
    using NBase.NObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NUI;
    using Logic.NFeature;

    public class Confirm : IHandler
    {
        private Item selectItem;
        public Confirm(Item selectItem)
        {
            this.selectItem = selectItem;
        }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NFunction.StepUpgrade.ConfirmHandler(); 
        }
    }
}
