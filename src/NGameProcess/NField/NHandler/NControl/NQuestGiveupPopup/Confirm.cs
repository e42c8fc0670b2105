/*
 * Releasing the give-up popup's confirm button only closes that popup through
 * NFunction.QuestGiveupPopup.Close.
 */
namespace NGameProcess.NField.NHandler.NControl.NQuestGiveupPopup
{
    public class Confirm : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NFunction.QuestGiveupPopup.Close();
        }
    }
}
