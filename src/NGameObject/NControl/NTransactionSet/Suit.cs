using UnityEngine;

namespace NGameObject.NControl.NTransactionSet
{
    /// <summary>
    /// 변신 슈트.
    /// </summary>
    public class Suit : MonoBehaviour
    {
        /// <summary>
        /// 기본 탭.
        /// </summary>
        public readonly ETab DEFAULT_TAB = ETab.Equip;

        /// <summary>
        /// 장비 슬롯 그룹.
        /// </summary>
        public UIBase.NComponent.CUIGroup EquipGroupSet;

        /// <summary>
        /// 장비 슬롯 그룹.
        /// </summary>
        public GameObject EquipGroup;

        /// <summary>
        /// 코디 슬롯 그룹.
        /// </summary>
        public GameObject CashEquipGroup;

        /// <summary>
        /// 펫 슬롯 그룹.
        /// </summary>
        public Pet PetGroup;

        /// <summary>
        /// ADGroup.
        /// </summary>
        public GameObject ADGroup;

        /// <summary>
        /// 장비/코디/펫 탭스크립트.
        /// </summary>
        public UIBase.NComponent.CUITab Tab;

        /// <summary>
        /// 변신 교환 버튼.
        /// </summary>
        public UIBase.NComponent.CUIButton SwapButton;

        /// <summary>
        /// 해방의 열쇠 그룹.
        /// </summary>
        public GameObject LiberationKey;

        /// <summary>
        /// 해방의 열쇠 Desc 텍스트.
        /// </summary>
        public UIBase.NComponent.CUIText LiberationKeyDesc;
        
        /// <summary>
        /// 해방의 열쇠 DurationTime 텍스트.
        /// </summary>
        public UIBase.NComponent.CUIText LiberationKeyDurationTime;

        /// <summary>
        /// 정보 그룹.
        /// </summary>
        public GameObject InfoObject;

        /// <summary>
        /// 이름.
        /// </summary>
        public UIBase.NComponent.CUIText Name;

        /// <summary>
        /// 레벨.
        /// </summary>
        public UIBase.NComponent.CUIText Level;

        /// <summary>
        /// 스타포스.
        /// </summary>
        public UIBase.NComponent.CUIText Starforce;

        /// <summary>
        /// 부착 지점.
        /// </summary>
        public GameObject AttachPoint;

        /// <summary>
        /// 부착 지점 배경.
        /// </summary>
        public UISprite AttachBackground;

        /// <summary>
        /// 미리보기 텍스쳐.
        /// </summary>
        public UIBase.NComponent.CUITexture Texture;

        /// <summary>
        /// 미리보기 스케일.
        /// </summary>
        public Vector3 PreviewScale;

        /// <summary>
        /// 젬 그룹.
        /// </summary>
        public Jewel JewelGroup;

        /// <summary>
        /// 변신 탭.
        /// </summary>
        public enum ETab { Equip, Cash, Pet, Jewel };




        
        ///< Set>

        /// <summary>
        /// 장비 인벤토리에서 슬롯을 가져온다.
        /// </summary>
        /// <param name="partsCode">장비 아이템 코드.</param>
        /// <param name="slotIndex">슬롯 인덱스 번호.</param>
        /// <returns></returns>
        public SuitSlot GetEquipGroupSlot(string partsCode, byte slotIndex = 0)
        {
            // Returns the first slot whose permitted part codes include partsCode and whose Offset
            // equals slotIndex. The same part code can appear in several slots, so slotIndex tells
            // them apart. The default of 0 picks the first of such a pair.
            foreach (var rSlot in EquipGroupSet.arrObj)
            {
                var rSuitSlot = rSlot.GetComponent<SuitSlot>();
                if (null == rSuitSlot)
                {
                    continue;
                }

                foreach (var rCode in rSuitSlot.PermissionParts)
                {
                    if (partsCode != rCode)
                    {
                        continue;
                    }

                    if (rSuitSlot.Offset != slotIndex)
                    {
                        continue;
                    }

                    return rSuitSlot;
                }
            }

            // The formatted message is built but never logged or thrown. A failed search only
            // shows up as a null return, so callers must check for null.
            string message = string.Format("Search Fail | EquipInventory | GetEquipSlot | code : {0} | slotIndex : {1}", partsCode, slotIndex);
            return null;
        }

        /// <summary>
        /// 장비 인벤토리에서 슬롯을 가져온다.
        /// </summary>
        /// <param name="uiIndex">슬롯 UI 인덱스 번호.</param>
        public SuitSlot GetEquipGroupSlot(int uiIndex)
        {
            // Matches on the slot button's Key cast to int rather than on list position.
            // Reordering arrObj therefore does not change which slot a given uiIndex resolves to.
            foreach (var rSlot in EquipGroupSet.arrObj)
            {
                var rSuitSlot = rSlot.GetComponent<SuitSlot>();
                if (null == rSuitSlot)
                {
                    continue;
                }

                if (uiIndex != (int)rSuitSlot.SlotButton.Key)
                {
                    continue;
                }

                return rSuitSlot;
            }

            // As above, the message goes nowhere and a miss returns null.
            string message = string.Format("Search Fail | EquipInventory | GetEquipSlot | uiIndex : {0}", uiIndex);
            return null;
        }
        
        ///</Set>




        
        ///< Clear>

        /// <summary>
        /// 모든 슬롯의 스프라이트를 삭제한다.
        /// </summary>
        public void ClearAllEquipGroupSprite()
        {
            // Unlike the lookups, this loop does not skip children without a SuitSlot. Every entry
            // in arrObj must carry one, or the icon clear throws.
            foreach (var rSlot in EquipGroupSet.arrObj)
            {
                var rSuitSlot = rSlot.GetComponent<SuitSlot>();

                rSuitSlot.ItemIcon.Clear();

                if (null != rSuitSlot.DestroyIcon)
                {
                    rSuitSlot.DestroyIcon.SetActive(false);
                }
            }
        }
        
        ///</Clear>



        
        ///< MonoBehaviour>

        /// <summary>
        /// LateUpdata 입니다.
        /// </summary>
        private void LateUpdate()
        {
            // The liberation key group is only relevant on the Equip tab. It is hidden every frame
            // while any other tab is selected.
            if (Tab.SelectIndex != (int)ETab.Equip)
            {
                LiberationKey.SetActive(false);
                return;
            }
			
            Logic.NFeature.NProperty.NBattler.Option rOption = Logic.Static.Entity.User.Property.Battler.Option;
            // DecreaseEquipLevel is read from the player's battler options every frame. Zero means
            // no key effect is active.
            int decreaseEquipLevel = rOption.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.DecreaseEquipLevel);
            if (0 == decreaseEquipLevel)
            {
                // Zero hides the key UI through the field function and stops here, before the null
                // checks below. So the hide path runs even when the bound widgets are missing.
                NGameProcess.NField.NFunction.Suit.OffUILiberationKye();
                return;
            }

            // The show path needs all of these bindings. A missing one skips the update silently
            // instead of throwing.
            if (null == LiberationKey) { return; }
            
            if (null == EquipGroupSet) { return; }

            if (null == LiberationKeyDesc) { return; }

            if (null == LiberationKeyDurationTime) { return; }

            NGameProcess.NField.NFunction.Suit.OnUILiberationKye(decreaseEquipLevel);
            
        }
        
        ///</MonoBehaviour>
    }
}
