/*
 * Row of the megaphone item registration list; SkillAtlasRoot exposes the skill shop icon folder
 * path.
 */
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NMegaphoneItemRegistPopup
{
    public class RegistListItem : UIBase.NObject.ListItem
    {
        private const string EMPTY_ICON = "blank64";
        private const string ROOT = "DynamicTexture/SkillShopIcon/";

        public CUISprite Icon;
		public CUISprite Grade;
		public CUIText Name;
		public CUIText ItemCount;
		public CUIButton InfoButton;
        public CUIText Upgrade; // 현재 강화 수치
		public GameObject ExpiredMark;
		public GameObject ImpossibleMark;
		public GameObject ItemSet;

        public string SkillAtlasRoot()
        {
            return ROOT;
        }

        /// <summary>
        /// Resets only the icon, grade, count text and impossible mark; the name, upgrade, expired
        /// mark and item-set object keep their last values.
        /// </summary>
        public override void Clear()
        {
            Icon.Clear();
            Grade.Disable();
            ItemCount.SetText(string.Empty);
            ImpossibleMark.SetActive(false);
        }
    }
}
