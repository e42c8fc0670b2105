/*
 * Binds one buff panel slot to a touch handler. On release, it asks BuffPanel.FocusSlot to focus
 * that slot.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI.NMainInterface;
using Logic.NFeature.NResult;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface.NBuffPanel
{
    public class Touch : IHandler
    {
        /// <summary>
        /// The slot this handler focuses is set once by the constructor and not changed afterwards.
        /// </summary>
        NGameObject.NControl.NMainInterface.BuffPanel.Slot slot;

        public Touch(NGameObject.NControl.NMainInterface.BuffPanel.Slot slot)
        {
            this.slot = slot;
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameProcess.NField.NFunction.NUI.NMainInterface.BuffPanel.FocusSlot(slot);
        }
    }
}
