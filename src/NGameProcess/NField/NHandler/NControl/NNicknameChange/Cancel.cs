/*
 * On release, closes the nickname change UI through NicknameChange.Close.
 */
namespace NGameProcess.NField.NHandler.NControl.NNicknameChange
{
    public class Cancel : NBase.NObject.IHandler
    {
        public Cancel()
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
