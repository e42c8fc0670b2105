/*
 * Holds cube, cost, button, effect and option-row widgets plus public state fields that other code
 * reads and sets. Its own logic is Update, which watches one hot-time entry. It switches NeedMetho
 * between the plain OriginMetho and a discounted amount, keeping CurrentMetho equal to whichever
 * is shown.
 */
using Logic;
using System.Collections.Generic;

using UIBase.NComponent;

using Logic.NTable.NFlyweight.NPotential;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ItemPopupPotentialReValuationPopup : IControl
    {
        public enum FadeState
        {
            NONE = 0,
            OUT,
            IN,
        }

        public enum State
        {
            Ready = 0,
            Start,
            Processing,
            Complete,
        }

        #region fields

        public CUIText CubeName;
        public CUISprite CubeIcon;
        public CUIText NeedMetho;
        public CUIText NeedCube;
        public CUISprite Icon;

        public CUIButton CubeUseButton;
        public CUIButton CubeChangeButton;
        public CUIButton CloseButton;
        public CUISprite Grade;
        public CUIText CubeSelectDesc;
        public CUISpriteAnim EffectNormal;
        public CUISpriteAnim EffectRetry;
        public CUISpriteAnim EffectRetryUpgrade;
        public CUISprite FrameWhite;
        public CUIText CubeUseDesc;
        public CUIText PotentialTitle;
        public GameObject InputBlockForward;

        public NPotentialValudationRetry.CubeSelectPopup CubeSelectPopup;

        [HideInInspector] public int NeedCubeCount;

        [HideInInspector] public State state;
        [HideInInspector] public FadeState fadeState;

        [HideInInspector] public float fadeAccumTime;

        [HideInInspector] public PotentialGrade.BinaryFlyweight newGradeFlyweight;

        public List<NItemPopupPotentialReValuationPopup.Option> listOption = new List<NItemPopupPotentialReValuationPopup.Option>();

        [HideInInspector] public bool Choosable;

        [HideInInspector] public Logic.NFeature.Item ValuedItem;
        [HideInInspector] public CUISpriteAnim CurrentEffect;
        public GameObject HotTimeTag;
        #endregion

        // ----------
        // redefined
        // ----------
        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }

        public override void SetTutorial()
        {
        }

        /// <summary>
        /// Key looked up in Logic.Static.HotTime.ValueTree; being private, Unity does not serialize
        /// it, so it always starts at this value.
        /// </summary>
        [HideInInspector]
        private int hottimeType = 4006;

        [HideInInspector]
        public int OriginMetho;

        [HideInInspector]
        public int HottimeMetho;

        /// <summary>
        /// The cost currently displayed: HottimeMetho while HotTimeTag is on, OriginMetho after the
        /// tag turns off.
        /// </summary>
        [HideInInspector]
        public int CurrentMetho;

        public void Update()
        {
            //Hot Time Show
            if (Logic.Static.HotTime.ValueTree.ContainsKey(hottimeType))
            {
                // HotTimeTag.activeSelf serves as the flag that the discount is already applied.
                // The price is computed and the text rewritten only when the entry first appears,
                // not on every Update.
                if (!HotTimeTag.activeSelf)
                {
                    var hotTime = Logic.Static.HotTime.ValueTree[hottimeType];

                    HotTimeTag.SetActive(true);

                    var percent = new Swift.Infra.Basis.Percent(hotTime.value);

                    // The discounted cost is OriginMetho minus OriginMetho scaled by the hot-time
                    // Percent. OriginMetho must be set before the tag turns on, because later
                    // changes are not picked up while it stays on.
                    HottimeMetho = OriginMetho - (OriginMetho * percent);

                    string origin = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)OriginMetho);
                    string hottime = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)HottimeMetho);

                    // The text shows the original amount inside [s] and [/s] tags, followed by the
                    // discounted amount.
                    NeedMetho.SetText("[777777][s]" + origin + "[/s] " + hottime);

                    CurrentMetho = HottimeMetho;
                }
            }
            else
            {
                //비용 표시 유지 (다른 말 팝업에 갔다오면 감 ㅡㅡ;)
                if (HotTimeTag.activeSelf)
                {
                    // When the entry is gone and the tag is still on, the tag, the text and
                    // CurrentMetho revert to OriginMetho once; if the tag is already off, nothing
                    // is rewritten.
                    HotTimeTag.SetActive(false);
                    string origin = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)OriginMetho);
                    NeedMetho.SetText("[777777]" + origin);

                    CurrentMetho = OriginMetho;
                }
            }
        }
    }
}
