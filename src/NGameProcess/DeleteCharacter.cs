/*
 * Button handler that sends the deletion request for the selected character. A configured flag
 * decides whether the deletion is forced, and GameJoin.OnDeleteCharacter refreshes the screen when
 * the server answers.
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
                    public class DeleteCharacter : NBase.NObject.IHandler
                    {
                        public DeleteCharacter()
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
                            // The request is not sent without a selection. The popup stays open
                            // and a system message is shown.
                            if( null == CharacterSelect.SelectedItem )
                            {
                                NLobby.NFunction.NUI.SystemMessage.Notify( "CharacterDelete_SelectCharacter" );
                                return;
                            }

                            // Read from config on each release, so a changed setting applies to
                            // the next press without rebuilding the handler.
                            var force = Logic.NConfig.Static.NLogic.Lobby.ForceCharacterDelete;
                            Logic.NPerform.NGame.NJoin.QA_DeleteCharacter.Send( CharacterSelect.SelectedItem.CharacterData.charNo, force );
                        }
                    }
                }
            }
        }
    }
}
