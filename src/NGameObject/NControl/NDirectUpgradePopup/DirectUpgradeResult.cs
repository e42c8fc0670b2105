/*
 * Shows the outcome of a direct upgrade. SetPopup compares the levels before and after the upgrade
 * and shows the success or the fail set. It then starts the matching sprite effect and system
 * message, sets both buttons to Close and pushes the close button onto the back-button stack.
 * LateUpdate checks the started effect each frame and disables it once it reports finished,
 * clearing its flag. If the field's direct-upgrade popup lacks either the use item or the target
 * item, SetPopup closes the popup and shows nothing.
 */
using Logic.NFeature;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NDirectUpgrade;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NHandler.NControl.NDirectUpgradePopup;
using UIBase.NComponent;
using UnityEngine;
using Table_Language = ClientLogic.Table.NFlyweight.NLanguage.Language;
using Table_Item = ClientLogic.Table.NFlyweight.NItem.Item;

namespace NGameObject.NControl.NDirectUpgradePopup
{
    public class DirectUpgradeResult : MonoBehaviour
    {
        public DirectUpgradeIcon icon;

        public GameObject SuccessSet;
        public GameObject FailSet;

        public CUIButton BtnConfirm;
        public CUIButton BtnClose;

        public string SoundPathSuccess;
        /// <summary>
        /// Set when the success effect starts; LateUpdate clears it once EffectSuccess reports
        /// finished.
        /// </summary>
        [HideInInspector]
        public bool EffectStartSuccess;

        public CUISpriteAnim EffectSuccess;

        public string SoundPathFail;
        public CUISpriteAnim EffectFail;
        [HideInInspector]
        public bool EffectStartFail;

        public void SetPopup (int prevLv, int finalLv)
        {
            NObject.Field instance = NObject.Static.Instance.Field;
            if (instance.DirectUpgradePopup.useItem == null || instance.DirectUpgradePopup.targetItem == null)
            {
                NGameProcess.NField.NFunction.NDirectUpgrade.Common.Close();
                return;
            }

            Item targetItem = instance.DirectUpgradePopup.targetItem;

            var datatableItem = targetItem.Base.Flyweight.pair as Table_Item.BinaryFlyweight;
            this.icon.SetIcon(ref targetItem);

            // Equal levels mean the upgrade did not raise the level. For example, 5 and 5 shows
            // the fail set, while 5 and 7 shows the success set with both numbers.
            if (prevLv == finalLv)
            {
                this.SuccessSet.gameObject.SetActive(false);
                this.FailSet.gameObject.SetActive(true);
                this.EffectFail.Enable();
                this.EffectStartFail = true;

                SystemMessage.Notify("DirectUpgrade_Fail");
            }
            else
            {
                this.SuccessSet.gameObject.SetActive(true);
                this.FailSet.gameObject.SetActive(false);

                var text = this.SuccessSet.gameObject.GetComponentsInChildren<CUIText>();
                // The language message is formatted with prevLv and finalLv as arguments 0 and 1.
                // It goes into the second CUIText found under SuccessSet, so the order of that
                // set's child texts matters.
                string msg = string.Format(Table_Language.Static.Instance.GetMessage("UIDirectUpgrade_ResultPoup_Success_Bottom"), prevLv, finalLv);
                text[1].SetText(msg);

                this.EffectSuccess.Enable();
                this.EffectStartSuccess = true;

                SystemMessage.Notify("DirectUpgrade_Success");
            }

            this.BtnConfirm.Handler = new Close();
            this.BtnClose.Handler = new Close();

            // Pushing the close button lets the back key close this popup the same way the close
            // button does.
            StackBackButton.Push(this.BtnClose);
        }


        void LateUpdate ()
        {
            // With no effect running, each frame returns here at once.
            if (this.EffectStartSuccess == false && this.EffectStartFail == false)
            {
                return;
            }

            // Because of the else-if, at most one effect is checked per frame. If both flags are
            // set, the fail effect is handled only after the success effect has finished.
            if (this.EffectStartSuccess && this.EffectSuccess.IsFinished == true)
            {
                this.EffectStartSuccess = false;
                this.EffectSuccess.Disable();
            }
            else if (this.EffectStartFail && this.EffectFail.IsFinished == true)
            {
                this.EffectStartFail = false;
                this.EffectFail.Disable();
            }
        }
    }
}
