/*
 * On release, closes the item roulette popup unless ClickBtnChallenge is set, which the Challenge
 * handler does when a spin starts.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NItemRoulettePopup
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.NStatic.Static s = NGameObject.NObject.NStatic.Static.Instance;

            NGameObject.NObject.NStatic.NControl.ItemRoulettePopup popup = s.ItemRoulettePopup;
            NGameObject.NControl.ItemRoulettePopup control = s.ItemRoulettePopup.Control;
            // A missing popup or control also keeps the press from doing anything.
            if (null == popup || null == control || control.ClickBtnChallenge) { return; }

            NGameProcess.NStatic.NFunction.ItemRoulettePopup.CloseItemRoulettePopup();
        }
    }
}
