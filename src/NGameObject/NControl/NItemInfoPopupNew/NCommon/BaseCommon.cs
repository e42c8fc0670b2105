/*
 * Holds the Unity components behind the item-info popup layouts. BaseConsumable serves consumable
 * items. Its SetBtnRateInfo looks up a random box's rate-info data and title, stores them on
 * itself and on the field's item-info popup control, and shows the rate-info button. Its
 * SortDescription positions the special and item descriptions according to whether the
 * required-level and special-description objects are active. BaseEquip holds the equipment view's
 * labels, icons, buttons and sub-popups, a TextSet helper that places content text right after its
 * label, and runtime valuation and fade state that is kept out of the Inspector.
 */
using System;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NRandomBox;
using NGameObject.NControl.NItemInfoPopupNew.NCommon.NBaseEquip;
using NGameObject.NObject;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NConsume;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NSetItemPopup;

using Logic.NFeature;
using UIBase.NComponent;
using UnityEngine;


namespace NGameObject.NControl.NItemInfoPopupNew.NCommon
{
    public class BaseConsumable : MonoBehaviour
    {
        public CUIText ItemName;
        public CUIText Bind;
        public CUIText ItemDescription;
        public CUIText RequiredLevel;
        public GameObject SpecialDesc;
        public CUISprite ItemIcon;
        public CUIButton BtnRateInfo;
        public CUIButton BtnClose;

        public ClientLogic.Table.NFlyweight.NRandomBox.RateInfo.Flyweight RateInfoFlyweight;

        public string RateInfoTitleLanguage { get; set; }

        /// <summary>
        /// 확률정보 버튼 셋팅
        /// </summary>
        public void SetBtnRateInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
        {
            // The method returns without touching the button when the item has no random box or
            // its probability info is marked invisible. It only ever turns the button on, never
            // off.
            if (itemFlyweight.RandomBox.Null)
            {
                return;
            }

            if (itemFlyweight.RandomBox.invisibleProbabilityInfo)
            {
                return;
            }

            // The random box is found in the expiration container by the index from the item's
            // random box code. Its rate-info flyweight and translated title come from that box.
            var randomBox = ClientLogic.Table.NFlyweight.NRandomBox.RandomBox.Static.Instance.ExpirationContainer.Search(itemFlyweight.RandomBox.Code.Expiration.Index.Value) as ClientLogic.Table.NFlyweight.NRandomBox.RandomBox.Flyweight;
            var rateInfoFlyweight = randomBox.RateInfoCode.Flyweight;
            var rateInfoTitleLanguage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(randomBox.RateInfoTitleLanguage.Value);

            var field = NGameObject.NObject.Static.Instance.Field;
            // The same two values are written both to the field's popup control and to this
            // component.
            field.ItemInfoPopup.Control.RateInfoTitleLanguage = rateInfoTitleLanguage;
            field.ItemInfoPopup.Control.RateInfoFlyweight = rateInfoFlyweight;

            this.RateInfoTitleLanguage = rateInfoTitleLanguage;
            this.RateInfoFlyweight = rateInfoFlyweight;

            this.BtnRateInfo.gameObject.SetActive(true);
            this.BtnRateInfo.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoConsume.RateInfo();
        }

        /// <summary>
        /// 아이템정보 텍스트정렬
        /// </summary>
        public void SortDescription()
        {
            // In the cases below, pos_desc moves SpecialDesc and pos_special moves
            // ItemDescription. With no required level and no special description, both sit at 25.
            // A required level alone puts both at 2 (25 - 23). A special description always puts
            // ItemDescription at -21, leaving SpecialDesc at 25 or 2.
            const int PositionMax = 25;  // 정렬1 필요레벨이 없을때 정렬위치
            const int PositionStep = -23;  // 정렬2 필요레벨이 있을때, 정렬 위치 변경
            const int PositionMin = -21;  // 정렬3 특수설명이 있을때, 아이템설명 정렬 위치
            Vector3 pos_desc = this.SpecialDesc.transform.localPosition;
            Vector3 pos_special = this.ItemDescription.transform.localPosition;

            pos_desc.y = PositionMax;
            pos_special.y = PositionMax;

            // 필요레벨 있으면,
            if (this.RequiredLevel.gameObject.activeSelf)
            {
                pos_desc.y += PositionStep;
                pos_special.y += PositionStep;
            }

            // 특수설명 있으면,
            if (this.SpecialDesc.gameObject.activeSelf)
            {
                pos_special.y = PositionMin;
            }

            this.SpecialDesc.transform.localPosition = pos_desc;
            this.ItemDescription.transform.localPosition = pos_special;
        }
    }

    public class BaseEquip : MonoBehaviour
    {
        [Serializable]
        public class TextSet
        {
            public GameObject Obj;
            public CUIText Label;
            public CUIText Content;

            /// <summary>
            /// The constructor deactivates Obj only if Obj is already assigned when it runs.
            /// </summary>
            public TextSet()
            {
                if (null == this.Obj)
                {
                    return;
                }

                this.Obj.SetActive(false);
            }

            public void SetText(string label, string content)
            {
                this.Obj.SetActive(true);
                // The width is reset and the old text cleared before the new label is set, so a
                // previous label's width is not carried into the positioning below.
                this.Label.Label.width = 10;

                this.Label.SetText(string.Empty, false); // 기존 데이터 제거

                this.Label.SetText(label, true);

                var pos = this.Label.transform.localPosition;
                // Content is placed 10 units to the right of the label's end. For example, a label
                // at x 40 with width 60 puts Content at x 110, keeping the label's y and z.
                pos.x += (this.Label.Label.width + 10); // @desc Content 길이를 따질 필요 없이 Label 길이가 정해졌다면 바로 정렬이 가능합니다.
                this.Content.transform.localPosition = pos;

                this.Content.SetText(content, true);
            }
        }

        public TextSet RequiredClass;
        public TextSet RequiredLevel;
        public TextSet PartsType;
        public TextSet Grade;
        public TextSet Label;

        public CUIText ItemName;
        public CUIText BindLabel;
        public CUIText ExpireRemainTime;
        public CUIText EquipedLabel;
        public CUIText BigMainOptionLabel;
        public CUIText BigMainOptionValue;
        public CUIText SmallMainOption1Label;
        public CUIText SmallMainOption1Value;
        public CUIText SmallMainOption2Label;
        public CUIText SmallMainOption2Value;

        public CUISprite ItemIcon;
        public CUISprite GradeFrame;

        public CUIListNew StatList;
        public CUIButton LeftButton;
        public CUIButton RightButton;

        public UpgradeGrade UpgradeGrade;
        public SetItemPopup SetItemPopup;

        public GameObject DestroyedIcon; //  파괴 아이콘 활성화
        public CUISpriteAnim EffectValuation; // 감정 효과 애니메이션 
        [HideInInspector]
        public List<CUIText> tempTexts = new List<CUIText>();

        public GameObject InputBlock; // 업그레이드 서버에 요청하는 동안 막는 InputBlock


        /// <summary>
        /// ValuationState and FadeState, with the index, count and timer fields below, are public
        /// but hidden from the Inspector. They hold effect state at runtime.
        /// </summary>
        public enum ValuationState
        {
            NONE,
            BEGIN,
            UPDATE,
            END
        }

        [HideInInspector]
        public ValuationState valuationState;
        [HideInInspector]
        public int potentialStartIndex;
        [HideInInspector]
        public int potentialCount;
        [HideInInspector]
        public float fadeAccumTime; // fade 처리용 시간
        public enum FadeState
        {
            NONE,
            OUT,
            IN
        }
        [HideInInspector]
        public FadeState fadeState;
    }
}
