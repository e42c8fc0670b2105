/*
 * Guild creation panel: the fields hold the create, close and name-input controls and the cost
 * display, while Update checks the hot time table against the tag's visibility each frame. When
 * the hot time entry keyed by hottimeType appears, it shows the tag, prints the struck-out
 * original cost next to the discounted one and sets CurrentCost to the discount; when the entry
 * goes away, it reverts to OriginCost. OriginCost must be set before such a switch, since both
 * branches read it.
 */
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;
using Swift.Infra.Basis;
using ClientLogic.Table.NFlyweight.NLanguage;
namespace NGameObject.NControl.NGuildSearchPopup {
    public class CreateGroup : MonoBehaviour {
        //=====================================================================================
        // 인스턴스 변수
        //=====================================================================================
        //! 버튼 : 생성
        public CUIButton CreateButton;
        //! 버튼 : 닫기
        public CUIButton CloseButton;
        //! 버튼 : 입력 필드
        public CUIButton NameInputButton;
        //! 텍스트 : 입력 필드
        public CUIText NameInputText;
        //! 텍스트 : 금액
        public CUIText CostText;
        //! 게임오브젝트 : 루비
        public GameObject CreateButtonIconCash;
        //! 게임오브젝트 : 메소
        public GameObject CreateButtonIconMetho;
        //! 핫타임 표시
        public GameObject HotTimeTag;

        [HideInInspector]
        public int OriginCost;
        [HideInInspector]
        public int HottimeCost;
        [HideInInspector]
        public int CurrentCost;
        /// <summary>
        /// Key looked up in the hot time ValueTree; both branches of Update test it.
        /// </summary>
        [HideInInspector]
        private int hottimeType = 4015;

        //=====================================================================================
        // 생성자
        //=====================================================================================
        //! 기본 생성자
        public CreateGroup () {}

        //=====================================================================================
        // 빌트인 함수
        //=====================================================================================
        public void Update () {
            // Acts only on a transition: the tag's active state records whether the discount is
            // applied, so the cost is recomputed once per hot time start, not every frame. With no
            // hot time and the tag hidden, neither branch runs and CurrentCost keeps whatever
            // value other code gave it.
            if(Logic.Static.HotTime.ValueTree.ContainsKey(hottimeType) == true
            && this.HotTimeTag.activeSelf == false) {
                
                Logic.HotTime.Stock stock = Logic.Static.HotTime.ValueTree[hottimeType];
                HotTimeTag.SetActive(true);
                Swift.Infra.Basis.Percent percent = new Swift.Infra.Basis.Percent(stock.value);
                // Discount is subtracted from the original; for example, if the Percent built from
                // stock.value turns 1000 into 200, HottimeCost is 1000 - 200 = 800.
                HottimeCost = this.OriginCost - (this.OriginCost * percent);
                // [777777] and [s]...[/s][-] are NGUI colour and strikethrough tags, so the
                // original cost shows grey and struck through ahead of the discounted cost.
                CostText.SetText("[777777][s]" + this.OriginCost + "[/s][-] " + this.HottimeCost);
                this.CurrentCost = this.HottimeCost;
            }
            else if(Logic.Static.HotTime.ValueTree.ContainsKey(hottimeType) == false
            && this.HotTimeTag.activeSelf == true) {
                HotTimeTag.SetActive(false);
                // Restores the plain original cost; a change to OriginCost while the tag was shown
                // is only reflected here.
                CostText.SetText(this.OriginCost);
                this.CurrentCost = this.OriginCost;
            }
        }

        //=====================================================================================
        // 프로퍼티
        //=====================================================================================
        //! 프로퍼티 : 입력한 길드명
        public string TextData {
            get;
            set;
        }

        //! 프로퍼티 : 입력한 길드 이름을 사용할 수 없을 때 true.
        public bool NameWarning {
            get;
            set;
        }
    }
}
