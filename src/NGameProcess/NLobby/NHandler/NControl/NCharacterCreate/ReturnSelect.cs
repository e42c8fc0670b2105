using NBase.NObject;
using NBase.NProcess;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NLobby.NFunction.NUI;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    // 다시 종족선택화면으로
    // SelectRace
    public class ReturnSelect : IHandler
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
            // Closing creation and opening race selection happen inside the callback that FadeOut
            // runs. After that, it fades back in with no load check and no finish callback.
            Fader.FadeoutExecuter fadeout = () =>
            {
                CharacterCreate.Close();
                RaceSelect.Open();
                Fader.LoadChecker fadein = null;
                Fader.OnFinishCallback end = null;
                NBase.NObject.Static.Instance.Fader.FadeIn(fadein, end);
            };
            NBase.NObject.Static.Instance.Fader.FadeOut(fadeout);
            return;
        }
    }
}
