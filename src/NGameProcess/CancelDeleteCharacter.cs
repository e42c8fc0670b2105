/*
 * Button handler that asks the server to cancel the pending deletion of the character chosen in
 * the lobby's character select. Without a selection it shows a system message instead of sending.
 * The screen is refreshed later by GameJoin.OnCancelDeleteCharacter.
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
                    class CancelDeleteCharacter : NBase.NObject.IHandler
                    {
                        public CancelDeleteCharacter()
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
                            var CharacterSelect = NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control;
                            // The selection is read at release time, not when the handler is
                            // built, so it follows whatever is selected at that moment.
                            if ( null == CharacterSelect.SelectedItem )
                            {
                                NLobby.NFunction.NUI.SystemMessage.Notify( "CharacterDelete_SelectCharacter" );
                                return;
                            }

                            // Only the character number is sent. The popup is closed and the slots
                            // refreshed when the server answers.
                            Logic.NPerform.NGame.NJoin.QA_CancelDeleteCharacter.Send( CharacterSelect.SelectedItem.CharacterData.charNo );
                        }
                    }
                }
            }
        }
    }
}
