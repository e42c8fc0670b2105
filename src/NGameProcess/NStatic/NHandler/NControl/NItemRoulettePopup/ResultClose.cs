/*
 * On release, closes the item roulette popup without the challenge-flag check that the main Close
 * handler makes.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NItemRoulettePopup
{
    public class ResultClose : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() { NGameProcess.NStatic.NFunction.ItemRoulettePopup.CloseItemRoulettePopup(); }
    }
}
