/*
 * Holds the widgets of a pet info popup: pet and equipment icons and texts, level, experience,
 * time, four stat values, equip, release and close buttons, option texts, info lists and four
 * skill boxes. Awake gathers the four skill boxes into one list, so callers can reach them by
 * index through ListSkillBox.
 */
using NGameObject.NControl.NItemInfoPopup.NPetPopup;
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopup
{
    public class PetPopup : MonoBehaviour
    {
        // Component
        public CUIText ItemName;
        public CUIText ItemDescription;
        public CUISprite PetIcon;
        public CUISprite EquipIcon;
        public CUIText EquipDescription;
        public CUIText Level;
        public CUIText Exp;
        public CUIText Time;
        public CUIText AttackValue;
        public CUIText DefenseValue;
        public CUIText HealthValue;
        public CUIText CriticalValue;
        public CUIButton EquipButton;
        public CUIButton ReleaseButton;
        public CUIButton CloseButton;
        public SkillBox Skill1;
        public SkillBox Skill2;
        public SkillBox Skill3;
        public SkillBox Skill4;
        /// <summary>
        /// Built in Awake, so it stays null until then.
        /// </summary>
        private List<SkillBox> listSkillBox;

        public CUIText BigMainOptionLabel;
        public CUIText BigMainOptionValue;
        public CUIText SmallMainOption1Label;
        public CUIText SmallMainOption1Value;
        public CUIText SmallMainOption2Label;
        public CUIText SmallMainOption2Value;
        public CUIText RequiredLevel;
        public CUISprite ItemIcon;
        public CUIListNew InfoList;
        public CUIListNew SpecialInfoList;
        public CUIListNew RequiredClassList;
        public CUIText RemainExpiredTime;

        public List<SkillBox> ListSkillBox
        {
            get
            {
                return listSkillBox;
            }
        }

        /// <summary>
        /// The order of Add calls fixes each index: 0 is Skill1 and 3 is Skill4. An unassigned slot
        /// is still added and keeps its position.
        /// </summary>
        private void Awake()
        {
            listSkillBox = new List<SkillBox>();
            listSkillBox.Add(Skill1);
            listSkillBox.Add(Skill2);
            listSkillBox.Add(Skill3);
            listSkillBox.Add(Skill4);
        }

        /// <summary>
        /// Empties the list and drops it, after which ListSkillBox returns null.
        /// </summary>
        private void Destroy()
        {
            listSkillBox.Clear();
            listSkillBox = null;
        }
    }
}
