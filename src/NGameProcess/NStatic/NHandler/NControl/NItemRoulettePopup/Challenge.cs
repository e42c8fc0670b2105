/*
 * On release, starts a roulette spin: it flags the click, plays the loop animation, sends the
 * roulette index and disables the challenge button.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NItemRoulettePopup
{
    public class Challenge : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NObject.NStatic.Static s = NGameObject.NObject.NStatic.Static.Instance;

            NGameObject.NObject.NStatic.NControl.ItemRoulettePopup popup = s.ItemRoulettePopup;
            NGameObject.NControl.ItemRoulettePopup control = s.ItemRoulettePopup.Control;
            // The press is ignored unless the challenge button's Active object is active itself.
            if (null == popup || null == control || !control.BtnChallenge.Active.activeSelf) { return; }

            // The roulette Close handler reads this flag and refuses to close while it is set.
            control.ClickBtnChallenge = true;
            control.PlayTurnLoopAnimation();
            Logic.NPerform.NGame.NOperate.QA_EventRoulette.Send((ushort)s.ItemRoulettePopup.RouletteIndex);

            control.BtnChallenge.SetState(false, true);
        }
    }
}
