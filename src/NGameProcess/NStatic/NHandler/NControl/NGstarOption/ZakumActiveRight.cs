/*
 * On release, raises the Zakum active value in the Gstar option popup by one and refreshes the
 * total play time.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class ZakumActiveRight : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.GstarOption popup = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;

            int activeTime = 0;
            if (!int.TryParse(popup.ZakumActiveText.Label.text, out activeTime)) { return; }

            activeTime = activeTime + 1;
            // For example, "59" becomes 60, while "60" would give 61 and is dropped, as is a
            // non-numeric label, so no refresh runs.
            if(60 < activeTime) { return; }

            popup.ZakumActiveText.SetText(activeTime.ToString(), false);
            NGameProcess.NStatic.NFunction.GstarOption.RefreshTotalPlayTime();
        }
    }
}
