/*
 * On release, closes the nickname change UI through NicknameChange.Close, the same call
 * NotifyClose makes.
 */
namespace NGameProcess.NField.NHandler.NControl.NNicknameChange
{
    public class NotifyCancel : NBase.NObject.IHandler
    {
        public NotifyCancel()
        {
        }
        // Public
        public void OnDown()
        {
        }
        public void OnLongDown()
        {
        }
        public void OnHover()
        {
        }
        // Public
        public void OnUp()
        {
            NGameProcess.NField.NFunction.NicknameChange.Close();
        }
    }
}
