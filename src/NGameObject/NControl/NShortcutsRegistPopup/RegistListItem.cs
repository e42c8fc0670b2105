using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NBattle.NSkill;
using NGameProcess.NField.NHandler.NControl.NSkillMenu;
using UIBase.NObject.NList;
using Logic.NTable.NFlyweight.NBattle.NSkill;

namespace NGameObject.NControl.NShortcutsRegistPopup
{
    /// <summary>
    /// 레지스트리 리스트 아이템.
    /// </summary>
    public class RegistListItem : ListItem
    {
        /// <summary>
        /// Sprite name used for an empty slot; RegistSlot.Clear uses the same literal.
        /// </summary>
        private const string EMPTY_ICON = "blank64";
        /// <summary>
        /// Path prefix for the skill shop icon textures, returned by SkillAtlasRoot.
        /// </summary>
        private const string ROOT = "DynamicTexture/SkillShopIcon/";

        /// <summary>
        /// 아이콘 스프라이트.
        /// </summary>
        public CUISprite Icon;
        
        /// <summary>
        /// 등급 스프라이트.
        /// </summary>
        public CUISprite Grade;

        /// <summary>
        /// 아이템 이름.
        /// </summary>
        public CUIText Name;
        
        /// <summary>
        /// 중첩 개수.
        /// </summary>
        public CUIText StackCount;
        
        /// <summary>
        /// 기간 만료 여부.
        /// </summary>
        public GameObject ExpiredMark;

        /// <summary>
        /// 사용 가능 여부.
        /// </summary>
        public GameObject ImpossibleMark;

        /// <summary>
        /// 세트 아이템 여부.
        /// </summary>
        public GameObject ItemSet;

        /// <summary> 
        ///버프 스킬 펫 유무 판단 팝업 
        /// </summary>
        public GameObject PetBuffSkill;
        
        /// <summary>
        /// 스킬 아이콘.
        /// </summary>
        public CUIDynamicTexture SkillIcon;

        /// <summary>
        /// 스킬 명.
        /// </summary>
        public CUIText TextSkillName;
        
        /// <summary>
        /// 스킬 레벨 이름.
        /// </summary>
        public CUIText TextSkillLevel;

        /// <summary>
        /// 스킬 레벨 정보.
        /// </summary>
        public CUIText TextSkillLevelInfo;

        /// <summary>
        /// Object shown for the crystal shop shortcut entry.
        /// </summary>
        public GameObject ShortcutCrystalShop;

        public GameObject FeverIcon;
        /// <summary>
        /// Adds nothing to the base Clear; any state of this row has to be reset by the caller.
        /// </summary>
        public override void Clear()
        {     
            base.Clear();
        }




        /// <summary>
        /// Gives callers the texture root so they can build a full path from an icon name.
        /// </summary>
        public string SkillAtlasRoot()
        {
            return ROOT;
        }
    }
}
