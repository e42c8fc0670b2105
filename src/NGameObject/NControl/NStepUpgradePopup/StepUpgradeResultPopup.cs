/*
 * Shows the outcome of a step upgrade for the popup's target item, using the levels before and
 * after. It then watches the chosen effect every frame until it has played, and switches it off.
 */
using Logic.NFeature;
using NGameProcess.NField.NHandler.NControl.NStepUpgradePopup;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStepUpgradePopup
{
    /// <summary>
    /// Result of a step upgrade: an unchanged level is a failure, any change a success, each with
    /// its own set and effect, which is switched off once it has played.
    /// </summary>
    public class StepUpgradeResultPopup : MonoBehaviour
    {
        public NDirectUpgradePopup.DirectUpgradeIcon icon;
        public GameObject SuccessSet;
        public GameObject FailSet;
        public CUIText TextLevel;
        public CUIButton BtnConfirm;
        public CUIButton BtnClose;
        public CUISpriteAnim EffectSuccess;
        public CUISpriteAnim EffectFail;

        private CUISpriteAnim playing;

        public void SetPopup(int prevLv, int finalLv)
        {
            var popup = NGameObject.NObject.Static.Instance.Field.StepUpgradePopup;
            if (null == popup.useItem || null == popup.targetItem)
            {
                NGameProcess.NField.NFunction.StepUpgrade.CloseHandler();
                return;
            }

            Item targetItem = popup.targetItem;
            icon.SetIcon(ref targetItem);

            // For example, levels 3 and 4 show the success set, while 3 and 3 show the fail set.
            // The level text shows finalLv in both cases.
            bool success = prevLv != finalLv;
            SuccessSet.SetActive(success);
            FailSet.SetActive(false == success);
            TextLevel.SetText(finalLv.ToString());
            // Remembered so that LateUpdate knows which of the two effects to watch.
            playing = success ? EffectSuccess : EffectFail;
            playing.Enable();

            // Both buttons close the popup with the same handler, and BtnClose is also pushed onto
            // StackBackButton.
            BtnConfirm.Handler = new Close();
            BtnClose.Handler = new Close();
            StackBackButton.Push(BtnClose);
        }

        private void LateUpdate()
        {
            if (null != playing && playing.IsFinished)
            {
                playing.Disable();
                // Nulled so the check in LateUpdate stops until the next SetPopup.
                playing = null;
            }
        }
    }
}
