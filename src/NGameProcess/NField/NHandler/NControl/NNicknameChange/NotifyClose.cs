/*
 * On release, closes the nickname change UI through NicknameChange.Close, the same call
 * NotifyCancel makes.
 */
namespace NGameProcess.NField.NHandler.NControl.NNicknameChange
{
    public class NotifyClose : NBase.NObject.IHandler
    {
        public NotifyClose()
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
