/*
 * Reference holder for a tutorial overlay. It holds effect objects for individual buttons and
 * menus, map arrows and guide popups, a preview popup, success and clear effects, touch animation
 * attach points, letterbox tweens, a fade tween, highlight sprites and several notify texts. It
 * has no behavior of its own: SetBackButton registers nothing and LateUpdate is empty.
 */
using NBase.NProcess;
using NGameObject.NControl.NTutorialUI;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class TutorialUI : IControl
    {
        public GameObject RButtonEffect;
        public GameObject AttackButtonEffect;
        public GameObject MenuEffect;
        public GameObject MenuBagEffect;
        public GameObject MenuSkillEffect;
        public GameObject HPPotionEffect;
        public GameObject MPPotionEffect;
        public GameObject Skill1Effect;
        public GameObject Skill2Effect;
        public GameObject ShortcutsEffect;

        public GameObject Map01Arrow;
        public GameObject Map02Arrow;

        public GameObject Map02QuestEffect;
        public GameObject Map03JumpEffect;
        
        public GameObject Map03GuidePopup;
        public GameObject Map04GuidePopup;

        public GameObject Background;
        public GameObject InputBlock;

        public PreviewPopup PreviewPopup;

        public EffectData SuccessEffect;
        public EffectData ClearEffect;

        public UISprite[] TouchAnimAttachPoint;


        /// <summary>
        /// LetterBox is the root object, and its top and bottom bars each have their own
        /// TweenPosition.
        /// </summary>
        public GameObject LetterBox;
        public TweenPosition LatterBoxTop;
        public TweenPosition LatterBoxBottom;

        public TweenAlpha FadeInOut;

        public CUIButton HighlightButton;
        public UISprite HighlightCircle;
        public UISprite HighlightBox;
        public UISprite HighlightTop;
        public UISprite HighlightRight;
        public UISprite HighlightBottom;
        public UISprite HighlightLeft;

        /// <summary>
        /// Three notice variants follow: simple, down-jump and warp. Each pairs a text with its own
        /// background sprite.
        /// </summary>
        public GameObject NotifyRoot;

        public CUIText NotifySimpleText;
        public UISprite NotifySimpleBackground;

        public CUIText NotifyDownJump;
        public UISprite NotifyDownJumpBackground;
        
        public CUIText NotifyWarp;
        public UISprite NotifyWarpBackground;

        public GameObject BackgroundImage;
        public UIPanel Panel;

        public TutorialUI()
            : base()
        { }

        public override void SetBackButton()
        {
        }

        private void LateUpdate()
        {
        }
    }
}
