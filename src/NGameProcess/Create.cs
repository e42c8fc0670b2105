/*
 * Button handler on the race select screen that moves to character creation behind a fade. The
 * race to create is read from the race select flyweight at the moment the fade-out finishes, not
 * when the button is pressed.
 */
namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NRaceSelect
                {
                    public class Create : NBase.NObject.IHandler
                    {
                        public Create()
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
                            // Unlike Return, this passes false and fades back in itself at the end
                            // of the callback, after the new screen is open.
                            NBase.NObject.Static.Instance.Fader
                                .FadeOut( 
                                    new
                                    NBase.NObject.Fader.FadeoutExecuter(
                                        () =>
                                        {
                                            NLobby.NFunction.RaceSelect.Close();
                                            // Index.Value is read inside the callback, so a race
                                            // change made during the fade-out is still used.
                                            NLobby.NFunction.CharacterCreate.Open( NGameObject.NObject.Static.Instance.Lobby.RaceSelect.Flyweight.Index.Value );
                                            // Both arguments are null, so no further work is
                                            // chained after the fade-in.
                                            NBase.NObject.Static.Instance.Fader.FadeIn( null, null );
                                        }
                                        )
                                    ,
                                    false
                            );
                        }
                    }
                }
            }
        }
    }
}
