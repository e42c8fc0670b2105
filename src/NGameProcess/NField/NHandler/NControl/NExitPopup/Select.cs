/*
 * On release starts a screen fade-out and passes FadeOut a callback that sends the return-to-lobby
 * request and closes the exit popup. Both steps therefore run only when the fader invokes that
 * callback, not at the moment of the press.
 */
namespace NGameProcess.NField.NHandler.NControl.NExitPopup
{
    using Logic.NPerform.NGame.NJoin;
    using NBase.NObject;
    using static NBase.NObject.Fader;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class Select : IHandler
    {
        private static FadeoutExecuter sFO;

        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            global::NBase.NObject.Static.Instance.Fader.FadeOut(delegate {
                global::Logic.NPerform.NGame.NJoin.QA_ReturnLobby.Send();
                NGameProcess.NField.NFunction.ExitPopup.Close();
            }, true);
        }
    }
}
