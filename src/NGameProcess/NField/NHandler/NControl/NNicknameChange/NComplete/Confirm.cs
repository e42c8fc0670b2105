/*
 * On release, closes the nickname completion popup and fades out, then sends the return-to-lobby
 * request once the fade succeeds.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NNicknameChange.NComplete
{
    public class Confirm : NBase.NObject.IHandler
    {
        public Confirm()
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
         NGameProcess.NField.NFunction.NicknameChange.CloseCompletePopup();

			// The lobby request is sent only inside the fade callback, so it waits until the fade
			// has run.
			NBase.NObject.Static.Instance.Fader.FadeOut( new NBase.NObject.Fader.FadeoutExecuter(
			() => // success
			{
				Logic.NPerform.NGame.NJoin.QA_ReturnLobby.Send();
			} ), true);
        }
    }
}
