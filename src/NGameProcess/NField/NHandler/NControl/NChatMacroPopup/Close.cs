namespace NGameProcess.NField.NHandler.NControl.NChatMacroPopup
{
    /// <summary>
    /// Closes the chat macro popup (its close button, also the one the back key presses).
    /// </summary>
    public class Close : NBase.NObject.IHandler
    {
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
            NFunction.ChatMacro.Close();
        }
    }
}
