/*
 * Release handler that leaves the lobby for the title screen behind a fade, dropping the
 * connection on the way.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NObject;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NTitle;
using NGameProcess.NLobby.NFunction.NUI;
using NGameProcess.NStatic.NFunction;
using NGameProcess.NStatic;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect{
    // 로그인 페이지로 돌아가기
    // 사실상은 HOME으로 나가는것과 다를것이 없고

    public class ReturnTitle : IHandler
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
            Fader.FadeoutExecuter fadeout = () =>
            {
                // When the fade-out calls back, a Disconnect perform runs first. Then the title
                // process starts and the updater switches to the new scene before the screen fades
                // in.
                Logic.NPerform.Disconnect message = new Logic.NPerform.Disconnect();
                message.Execute();

                NGameProcess.NTitle.Facade.Start();
                Updater.UpdateNewScene();                    
                Fader.LoadChecker fadein = null;
                Fader.OnFinishCallback end = null;
                NBase.NObject.Static.Instance.Fader.FadeIn(fadein, end);
            };
            NBase.NObject.Static.Instance.Fader.FadeOut(fadeout);
            return;
        }
    }
}
