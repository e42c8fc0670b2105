/*
 * Shows the confirm step of a step upgrade for the popup's target item, then waits on its effect.
 * SetPopup binds the buttons. StartAnimation, given the levels before and after, starts the
 * effect. LateUpdate polls the effect every frame and, once it ends, hands both levels to
 * SetResultPopup.
 */
using Logic.NFeature;
using NGameProcess.NField.NHandler.NControl.NStepUpgradePopup;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStepUpgradePopup
{
    /// <summary>
    /// Confirms the chosen equipment. Once the server answers, the effect plays and the result
    /// step opens when it has finished.
    /// </summary>
    public class StepUpgradeConfirmPopup : MonoBehaviour
    {
        public NDirectUpgradePopup.DirectUpgradeIcon icon;
        public CUIButton BtnClose;
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;
        public CUISpriteAnim Effect;

        private bool effectStart = false;
        private int prevLv;
        private int finalLv;

        /// <summary>
        /// Without the used item or the target the whole popup closes.
        /// </summary>
        public void SetPopup()
        {
            var popup = NGameObject.NObject.Static.Instance.Field.StepUpgradePopup;
            if (null == popup.useItem || null == popup.targetItem)
            {
                NGameProcess.NField.NFunction.StepUpgrade.CloseHandler();
                return;
            }

            // Copied into a local because SetIcon takes its argument by ref.
            Item targetItem = popup.targetItem;
            icon.SetIcon(ref targetItem);

            // Reset so that a popup shown again does not continue an earlier effect and open a
            // stale result.
            effectStart = false;
            Effect.Disable();

            BtnClose.Handler = new Close();
            BtnCancel.Handler = new Cancel();
            BtnConfirm.Handler = new Confirm(targetItem);
            StackBackButton.Push(BtnClose);
        }

        public void StartAnimation(int prevLv, int finalLv)
        {
            effectStart = true;
            Effect.Enable();
            // Stored so that LateUpdate can pass them on when the effect ends, possibly many
            // frames later.
            this.prevLv = prevLv;
            this.finalLv = finalLv;
        }

        private void LateUpdate()
        {
            if (effectStart && Effect.IsFinished)
            {
                // Cleared first so the result popup opens only once per effect.
                effectStart = false;
                NGameProcess.NField.NFunction.StepUpgrade.SetResultPopup(prevLv, finalLv);
            }
        }
    }
}
