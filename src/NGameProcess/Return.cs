/*
 * Button handler on the race select screen that goes back to character select behind a fade. It
 * closes race select and opens character select inside the fade-out callback.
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
                    public class Return : NBase.NObject.IHandler
                    {
                        public Return()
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
                            // Unlike Create, this passes true and makes no FadeIn call of its own
                            // in the callback.
                            NBase.NObject.Static.Instance.Fader
                                .FadeOut(
                                    new
                                    NBase.NObject.Fader.FadeoutExecuter(
                                        () =>
                                        {
                                            NLobby.NFunction.RaceSelect.Close();
                                            NLobby.NFunction.CharacterSelect.Open();
                                        }
                                        )
                                    , 
                                    true
                            );
                        }
                    }
                }
            }
        }
    }
}
