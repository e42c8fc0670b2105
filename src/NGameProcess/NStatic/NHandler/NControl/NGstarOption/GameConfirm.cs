/*
 * On release, sends both Zakum values from the Gstar option popup in one developer command, then
 * closes the popup.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class GameConfirm : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.GstarOption popup = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;

            int activeTime = 0;
            // A non-numeric label in either field returns early, so nothing is sent and the popup
            // stays open.
            if (!int.TryParse(popup.ZakumActiveText.Label.text, out activeTime)) { return; }

            int timeoutTime = 0;
            if (!int.TryParse(popup.ZakumTimeoutText.Label.text, out timeoutTime)) { return; }

            // For example, values 10 and 20 give "Gstar WriteConfig 10 20".
            Logic.NPerform.NGame.NDevelop.CQ_Command.Send("Gstar WriteConfig " + activeTime + " " + timeoutTime);
            NGameProcess.NStatic.NFunction.GstarOption.Close();
        }
    }
}
