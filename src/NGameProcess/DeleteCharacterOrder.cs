/*
 * Button handler for one step of an ordered delete confirmation. Each instance toggles one entry
 * of the popup's DeleteOrderList and switches that button's Basic and Active visuals to match. The
 * delete ask popup opens only when a press turns an entry on and every entry is then on.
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
                    public class DeleteCharacterOrder : NBase.NObject.IHandler
                    {
                        /// <summary>
                        /// This must be a valid index into both DeleteOrderList and
                        /// DeleteButtonArray, because both are indexed with it directly.
                        /// </summary>
                        private int order = 0;

                        public DeleteCharacterOrder( int order )
                        {
                            this.order = order;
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
                            var LobbyCharacterSelect = NGameObject.NObject.Static.Instance.Lobby.CharacterSelect.Control;
                            if ( null == LobbyCharacterSelect.SelectedItem )
                            {
                                NLobby.NFunction.NUI.SystemMessage.Notify( "CharacterDelete_SelectCharacter" );
                                return;
                            }
                            var LobbyPopup = NGameObject.NObject.Static.Instance.Lobby.LobbyPopup.Control;
                            // A press on an entry that is already on turns it off and shows the
                            // Basic visual again. This branch never opens the ask popup.
                            if( LobbyPopup.DeleteOrderList[ order ] )
                            {
                                LobbyPopup.DeleteOrderList[ order ] = false;
                                LobbyPopup.DeleteButtonArray[ order ].Basic.SetActive( true );
                                LobbyPopup.DeleteButtonArray[ order ].Active.SetActive( false );
                            }
                            else
                            {
                                LobbyPopup.DeleteOrderList[ order ] = true;
                                LobbyPopup.DeleteButtonArray[ order ].Basic.SetActive( false );
                                LobbyPopup.DeleteButtonArray[ order ].Active.SetActive( true );

                                // Any entry still off stops the check. For example, with [true,
                                // false, true], pressing order 1 makes all three true and the
                                // popup opens, while pressing order 0 first only turns entry 0
                                // off.
                                foreach( var i in LobbyPopup.DeleteOrderList )
                                {
                                    if( false == i )
                                        return;
                                }
                                NGameProcess.NLobby.NFunction.LobbyPopup.OpenDeleteAskPopup();
                            }
                        }
                    }
                }
            }
        }
    }
}
