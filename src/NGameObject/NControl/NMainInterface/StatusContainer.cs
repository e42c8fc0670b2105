/*
 * Inspector references for the player status panel. These cover the stamina controller, and HP and
 * MP groups that each have a slider, value text and alpha tween. They also cover the name, a level
 * slider with level and experience percent texts, combat power, and Cash and Metho values, each
 * with a purchase button. There is no logic here.
 */
using NGameObject.NControl.NMainInterface.NStamina;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMainInterface
{
    public class StatusContainer : MonoBehaviour
    {
        /// <summary>
        /// Stamina를 제어하는 클래스
        /// </summary>
        public Stamina Stamina;

        public GameObject Container;

        #region HP영역
        public GameObject HP;
        public CUISlider HPSlider;
        public CUIText HPValue;
        public TweenAlpha HPEffect;
        #endregion

        #region MP영역
        public GameObject MP;
        public CUISlider MPSlider;
        public CUIText MPValue;
        public TweenAlpha MPEffect;
        #endregion

        #region 캐릭터정보
        public CUIText Name;

        public CUISlider LevelSlider;
        public CUIText Level;
        public CUIText LevelExpPercent;
        #endregion

        #region 전투력
        public GameObject CombatObject;
        public CUIText CombatValue;
        #endregion

        #region 캐쉬
        public CUIText CashValue;
        public CUIButton CashPurchaseButton;
        #endregion

        #region 메소
        public CUIText MethoValue;
        public CUIButton MethoPurchaseButton;
        #endregion
    }
}
