/*
 * On release, lowers the Zakum timeout value in the Gstar option popup by one and refreshes the
 * total play time.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class ZakumTimeoutLeft : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.GstarOption popup = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;

            int timeoutTime = 0;
            if (!int.TryParse(popup.ZakumTimeoutText.Label.text, out timeoutTime)) { return; }

            timeoutTime = timeoutTime - 1;
            // For example, "2" becomes 1, while "1" would give 0 and is dropped, as is a
            // non-numeric label, so no refresh runs.
            if(1 > timeoutTime) { return; }

            popup.ZakumTimeoutText.SetText(timeoutTime.ToString(), false);
            NGameProcess.NStatic.NFunction.GstarOption.RefreshTotalPlayTime();
        }
    }
}
