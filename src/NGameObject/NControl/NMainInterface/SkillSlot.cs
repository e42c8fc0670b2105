/*
 * Skill slot view whose icon is a dynamic texture loaded from the skill shop icon folder. SetIcon
 * is the only place that sets the empty flag, so IsEmptySlot reflects the last icon name passed
 * in. Clear goes through SetIcon with the blank name and also hides the cool-time display.
 */
using NGameObject.NControl.NCommon;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMainInterface
{
    public class SkillSlot : MonoBehaviour
    {
        private const string EMPTY_ICON = "blank64";
        private const string ROOT = "DynamicTexture/SkillShopIcon/";

        public enum EParent
        {
            TypeA = 0, // [SkillShop] 보유스킬에 있는 UISkillSlot
            TypeB, // [Lobby] Global Skill슬롯에 있는 UISkillSlot
        };

        public EParent Parent;

        public CUIButton Button = null;
        public CUIDynamicTexture Icon = null;
        public CUIText Label = null;
        public CUISpriteAnim CoolTimeFinishAnim = null;
        public GameObject EmptyPlusIcon = null;
        public NGameObject.NControl.NCommon.CoolTime CoolTime = null;

        private bool isEmptySlot = false;

        #region public properties
        public bool IsEmptySlot { get { return isEmptySlot; } }
        #endregion

        #region public methods

        public void Clear()
        {
            SetIcon(EMPTY_ICON);
            ClearCoolTime();
        }

        /// <summary>
        /// Example: SetIcon("blank64") loads DynamicTexture/SkillShopIcon/blank64 and shows the
        /// plus icon; any other name loads that name from the same folder and hides the plus icon.
        /// EmptyPlusIcon is optional, hence the null checks.
        /// </summary>
        public void SetIcon(string iconName)
        {
            if (EMPTY_ICON == iconName)
            {
                Icon.SetTexture(ROOT + "blank64");
                isEmptySlot = true;
                if (null != EmptyPlusIcon)
                    EmptyPlusIcon.SetActive(true);
            }
            else
            {
                Icon.SetTexture(ROOT + iconName);
                isEmptySlot = false;
                if (null != EmptyPlusIcon)
                    EmptyPlusIcon.SetActive(false);
            }
        }

        public void ClearCoolTime()
        {
            CoolTimeFinishAnim.gameObject.SetActive(false);
            CoolTime.Clear();
        }
        #endregion
    }
}
