using UnityEngine;
using UIBase.NObject.NList;
using System.Collections.Generic;
using UIBase.NComponent;
using System;

namespace NGameObject.NControl.NItemInfoPopup
{
    /// <summary>
    /// 장비 정보 팝업
    /// </summary>
    public class EquipInfoPopup : MonoBehaviour
    {
        // ===============================================
        // Inspector Variable
        // ===============================================

        [System.Serializable]
        public class TextSet
        {
            /// <summary>
            /// Obj is the row's root; SetText activates it, so Label and Content should sit under
            /// it to show and hide together.
            /// </summary>
            public GameObject Obj;

            public CUIText Label;
            public CUIText Content;

            // 생성자
            public TextSet()
            {
                // 코드와 연결하지 않았을 경우 Early Return
                if (null == Obj)
                {
                    // Field initializers run before this constructor, but Unity fills Obj only
                    // after construction when deserializing, so this check normally returns early
                    // and the row is not hidden here.
                    return;
                }

                // 맨 처음엔 비활성화
                Obj.SetActive(false);
            }

            // 라벨과 내용 채우기
            public void SetText(string label, string content)
            {
                // SetText dereferences Obj, Label and Content without null checks, so every
                // TextSet that gets text must be wired in the inspector.
                Obj.SetActive(true);

                // Width is shrunk to 10 before the new label is set so that the width read below
                // reflects the new text, not a width left over from an earlier, longer label.
                Label.Label.width = 10;

                // Clearing with an empty string first forces the label to re-measure even when the
                // same text is set twice.
                Label.SetText(string.Empty, false);
                Label.SetText(label, true);

                // 라벨 끝점 바로 옆에 출력
                var position = Label.transform.localPosition;
                // Content starts 10 units past the label's right edge; a label 80 wide at x 0 puts
                // Content at x 90.
                position.x += Label.Label.width + 10;

                // Only the x position is changed; Content keeps the label's y and z so the two
                // stay on one baseline.
                Content.transform.localPosition = position;
                Content.SetText(content, true);
            }
        }

        // 아이템이 접근할 수 있는 직업 리스트
        public TextSet RequiredClass;
        // 사용 가능한 레벨
        public TextSet RequiredLevel;
        // 아이템 종류
        public TextSet PartsType;
        // 아이템 등급
        public TextSet Grade;
        // 기타
        public TextSet Label;

        // 아이템 이름
        public CUIText ItemName;
        // 장비 착용 가능한지, 아이템 상점에서 구입한 제품인지 표시하는 Label
        public CUIText BindLabel;
        // 아이템 유효시간
        public CUIText ExpireRemainTime;
        // 장착됨이라는 Label
        public CUIText EquipedLabel;
        // 큰 주옵션 Label ( 적 저항력, 무기 공격력, 방어구 방어력 )
        public CUIText BigMainOptionLabel;
        // 큰 주옵션값
        public CUIText BigMainOptionValue;
        // 작은 주옵션 Label ( 치명타피해 )
        public CUIText SmallMainOption1Label;
        // 작은 주옵션값
        public CUIText SmallMainOption1Value;
        // 작은 주옵션 Label ( 관통 )
        public CUIText SmallMainOption2Label;
        // 작은 주옵션값
        public CUIText SmallMainOption2Value;

        // 아이템 아이콘
        public CUISprite ItemIcon;
        // 파괴된 아이템 이미지
        public GameObject DestroyedIcon;
        
        // 아이템 등급 프레임
        public CUISprite GradeFrame;
        // 부가적인 스탯(부가 능력치) 정리된 리스트
        public CUIListNew StatList;

        // 좌측 버튼
        public CUIButton LeftButton;
        // 우측 버튼
        public CUIButton RightButton;

        /// <summary>
        /// (UpgradeGrade 가 Normal 일때) 강화치 주변으로 Left, Right 가 존재하는 강화치 표시 오브젝트
        /// </summary>
        public NEquipInfoPopup.UpgradeGrade UpgradeGrade;

        // 아이템 상점에서 아이템 팔 때 표시되는 가격
        public CUIText ItemShopPrice;

        // 황금잎 상점에서 아이템을 팔 때 표시되는 가격
        public CUIText GoldLeafShopPrice;

        // 경매장에서 팔 때 표시되는 가격
        public CUIText AuctionPrice;

        // 무릉상점에서 팔 때 표시되는 가격
        public CUIText MureungPrice;

        // 경매장에서 팔 때 표시되는 가격 세트 오브젝트
        public GameObject AuctionPriceSet;

        // 경매장에서 팔 때 표시되는 배경 오브젝트 (Base: 가운데 영역, BottomLineDeco: 키 장식 포함 배경 바닥 이미지)
        public GameObject AuctionBaseFrame;
        /// <summary>
        /// Together with AuctionBaseFrame these frame the auction price area and are shown only
        /// alongside AuctionPriceSet.
        /// </summary>
        public GameObject AuctionBttomFrame;
        public GameObject AuctionBottomLineDeco;

        /// <summary>
        /// 감정 이펙트 오브젝트(연두색 느낌표)
        /// </summary>
        public CUISpriteAnim EffectValuation;

        /// <summary>
        /// 인풋 블락 오브젝트
        /// </summary>
        public GameObject InputBlock;

        /// <summary>
        /// 세트 아이템 팝업 오브젝트
        /// </summary>
        public SetItemPopup SetItemPopup;

        /// <summary>
        /// 구입가격옆에 해당 이벤트코인으로 구입가능한 아이템인경우 별도 셋을 때려보여줌
        /// </summary>
        public GameObject[] EventCoinShopPriceSet;

        // ===============================================
        // 사용자 변수
        // ===============================================

        /// <summary>
        /// 감정 이펙트 상태
        /// </summary>
        [HideInInspector]
        public EquipInfoPopup.ValuationState valuationState = EquipInfoPopup.ValuationState.NONE;

        /// <summary>
        /// 감정 이펙트 순회 인덱스
        /// </summary>
        [HideInInspector]
        public int potentialStartIndex = 0;

        /// <summary>
        /// 감정 이펙트 순회 카운트
        /// </summary>
        [HideInInspector]
        public int potentialCount = 0;

        /// <summary>
        /// 감정 이펙트 페이드아웃, 페이드인
        /// </summary>
        [HideInInspector]
        public float fadeAccumTime = 0f;
        /// <summary>
        /// Used with fadeAccumTime to alternate OUT and IN while the valuation effect cycles.
        /// </summary>
        [HideInInspector]
        public EquipInfoPopup.FadeState fadeState = EquipInfoPopup.FadeState.NONE;

        /// <summary>
        /// 임시 텍스트 보관
        /// </summary>
        [HideInInspector]
        public List<CUIText> tempTexts = new List<CUIText>();

        /// <summary>
        /// 감정 이펙트 상태
        /// </summary>
        public enum ValuationState
        {
            /// <summary>
            /// NONE means no effect is playing; BEGIN, UPDATE and END follow in that order.
            /// </summary>
            NONE,

            BEGIN,
            UPDATE,
            END,
        }

        /// <summary>
        /// Fade phase of the valuation effect; NONE means no fade is running.
        /// </summary>
        public enum FadeState
        {
            NONE,

            OUT,
            IN,
        }
    }
}
