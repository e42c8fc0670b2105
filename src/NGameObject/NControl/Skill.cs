using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// Skill menu: level-up and close buttons and the quick slots the skills are registered to,
    /// shown for each of the three skill sets in its A or B container.
    /// </summary>
    public class Skill : IControl
    {
        /// <summary>
        /// Regist shows each slot's register button and Unregist its unregister button.
        /// </summary>
        public enum ERegistMode
        {
            Regist,
            Unregist,
        }

        public enum ERegistContainer
        {
            TypeA,
            TypeB,
        }

        public CUIButton BtnClose;
        public CUIButton BtnLevelUp;
        public CUIButton BtnChangeMode;

        public List<NSkillPopup.RegistSlot> RegistSlots;
        public NSkill.IconPanel IconPanel;

        // The A and B container of each skill set, by set index.
        public GameObject[] SkillSetTypeA;
        public GameObject[] SkillSetTypeB;

        /// <summary>
        /// The skill focused in the icon panel; the regist slots register this one.
        /// </summary>
        new public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight Flyweight { get; set; }

        public ERegistMode Mode { get; private set; }
        public ERegistContainer SkillSet0_ContainerType { get; private set; }
        public ERegistContainer SkillSet1_ContainerType { get; private set; }
        public ERegistContainer SkillSet2_ContainerType { get; private set; }

        public void SetRegistMode(ERegistMode mode)
        {
            foreach (var slot in RegistSlots)
            {
                slot.SetType(mode == ERegistMode.Regist);
            }

            // The mode button is off while registering and on while unregistering.
            BtnChangeMode.SetState(mode == ERegistMode.Unregist, true);

            Mode = mode;
        }

        /// <summary>
        /// Shows only the given container of skill set setIndex (0 to 2).
        /// </summary>
        public void SetRegistContainer(int setIndex, ERegistContainer container)
        {
            SkillSetTypeA[setIndex].SetActive(container == ERegistContainer.TypeA);
            SkillSetTypeB[setIndex].SetActive(container == ERegistContainer.TypeB);

            switch (setIndex)
            {
                case 0: SkillSet0_ContainerType = container; break;
                case 1: SkillSet1_ContainerType = container; break;
                case 2: SkillSet2_ContainerType = container; break;
            }
        }

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }
    }
}
