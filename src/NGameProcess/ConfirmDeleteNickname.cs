/*
 * Button handler for the delete-by-nickname check. It compares the text typed in the lobby popup
 * with the selected character's name and opens the delete confirmation popup only when they match.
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
                    class ConfirmDeleteNickname : NBase.NObject.IHandler
                    {
                        public ConfirmDeleteNickname()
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
                            // No selection gives the same message as the other delete handlers,
                            // and no comparison is made.
                            if( null == CharacterSelect.SelectedItem )
                            {
                                NLobby.NFunction.NUI.SystemMessage.Notify( "CharacterDelete_SelectCharacter" );
                                return;
                            }
                            var characterName = CharacterSelect.SelectedItem.CharacterData.character.Property.Player.CharName;

                            var LobbyPopup = NGameObject.NObject.Static.Instance.Lobby.LobbyPopup.Control;
                            // This is plain string inequality, so case and spacing must match
                            // exactly. For example, "hero" does not match "Hero".
                            if( LobbyPopup.NicknameText.Label.text != characterName )
                            {
                                NLobby.NFunction.NUI.SystemMessage.Notify( "CharacterDelete_WrongNickname" );
                                return;
                            }

                            // Passing here only opens the confirmation. The deletion request
                            // itself is sent by DeleteCharacter.
                            NLobby.NFunction.LobbyPopup.OpenDeleteAskPopup();
                        }
                    }
                }
            }
        }
    }
}
