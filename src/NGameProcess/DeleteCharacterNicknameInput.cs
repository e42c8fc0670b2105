/*
 * Button handler that closes the on-screen keyboard and then opens the nickname input in the lobby
 * popup.
 */
namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NLobbyPopup
                {
                    class DeleteCharacterNicknameInput : NBase.NObject.IHandler
                    {
                        public DeleteCharacterNicknameInput()
                        {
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
                            // The keyboard is closed first, so the input that opens next does not
                            // meet a keyboard that is already up.
                            NGameProcess.NStatic.Keyboard.Close();
                            NGameProcess.NLobby.NFunction.LobbyPopup.OpenNickNameInput();
                        }
                    }
                }
            }
        }
    }
}
