/*
 * A skill tab list item with two visual sets, Skill and SkillTip, each made of a basic and an
 * active object with matching texts. SetTabType records the type and shows only that type's set.
 * SetTabName fills the Skill texts and the lock. SetTabSkillTipName fills the tip texts and keeps
 * an object name. Tab holds only a new-mark object.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NSkill
{
    internal class SkillTabItem : UIListItem
    {
        [HideInInspector]
        public Type CurrentType;

        [HideInInspector]
        public enum Type
        {
            Skill,
            SkillTip,
        }

        [HideInInspector]
        public string SkillTipObjectName;

        /// <summary>
        /// Skill 이펙트.
        /// </summary>        
        public GameObject SkillBasic;
        public GameObject SkillActive;

        /// <summary>
        /// SkillTip 이펙트.
        /// </summary>
        public GameObject SkillTipBasic;
        public GameObject SkillTipActive;
    
        /// <summary>
        /// 탭 버튼.
        /// </summary>
        public CUIButton BtnSkillTabItem;

        /// <summary>
        /// 탭 이름 텍스트.
        /// </summary>
        public CUIText TextBasic;
        public CUIText TextActive;

        public CUIText TextLevelBasic;
        public CUIText TextLevelActive;

        public CUIText TextSkillTipBasic;
        public CUIText TextSkillTipActive;

        /// <summary>
        /// 탭 잠금 이펙트
        /// </summary>    
        public GameObject Lock;

        /// <summary>
        /// 탭 new 표시
        /// </summary>
        public GameObject NewIcon;

        public int LayerIndex;

        /// <summary>
        /// 탭 종류를 설정합니다.
        /// </summary>
        /// <param name="type">탭 종류.</param>
        public void SetTabType(Type type)
        {
            CurrentType = type;

            // Any value other than Skill, including SkillTip, takes the else branch and shows the
            // tip set.
            if (type == Type.Skill)
            {
                SkillBasic.SetActive(true);
                SkillActive.SetActive(true);

                SkillTipBasic.SetActive(false);
                SkillTipActive.SetActive(false);
            }
            else
            {
                SkillTipBasic.SetActive(true);
                SkillTipActive.SetActive(true);

                SkillBasic.SetActive(false);
                SkillActive.SetActive(false);
            }
        }

        public void SetTabName(string tabName, int level, bool setLock)
        {
            TextBasic.SetText(tabName, false);

            // Unlocked tabs use dark gray (98,98,98) and locked tabs a lighter gray (189,189,189).
            // Only the basic texts are recolored; the active texts keep whatever color they
            // already have.
            Color32 color = new Color32(98, 98, 98, 255);
            Lock.SetActive(setLock);
            if (setLock)
            {
                color = new Color32(189, 189, 189, 255);
            }

            TextBasic.SetColor(color);            
            TextActive.SetText(tabName, false);
            
            // A level of 5 gives "Lv.5" on both the basic and the active level text.
            TextLevelBasic.SetText("Lv." + level, false);
            TextLevelBasic.SetColor(color);
            TextLevelActive.SetText("Lv." + level, false);
        }

        public void SetTabSkillTipName(string tabName, string objectName)
        {
            TextSkillTipBasic.SetText(tabName, false);
            // The tip text always gets the unlocked dark gray, because this method has no lock
            // input.
            Color32 color = new Color32(98, 98, 98, 255);
            TextSkillTipBasic.SetColor(color);
            TextSkillTipActive.SetText(tabName, false);

            // This is only stored here; no method in this class reads it.
            SkillTipObjectName = objectName;
        }

        public void SetNewIcon(bool set)
        {
            NewIcon.SetActive(set);
        }

        public void SetLock(bool set)
        {
            Lock.SetActive(set);
        }

        void LateUpdate()
        {
        }
    }

    /// <summary>
    /// Holds a single new-mark object, with no logic.
    /// </summary>
    public class Tab : MonoBehaviour
    {
        /// <summary>
        /// NEW MARK
        /// </summary>
        public GameObject NewMark;
    }
}
