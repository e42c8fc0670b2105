/*
 * A skill registration popup that holds the slot list and tracks a mode and a container type.
 * SetMode turns on either the register or the unregister button on every slot and sets the mode
 * button's state. SetContainer shows one of two skill layouts. SetActiveEffect starts or stops
 * every slot's effect.
 */
using UnityEngine;
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NSkillPopup
{
    /// <summary>
    /// 스킬 등록창
    /// </summary>
    public class RegistPopup : MonoBehaviour
    {
        public enum EMode
        {
            Regist,
            Unregist,    
        }

        public enum EContainer
        {
            TypeA,
            TypeB
        }

        /// <summary>
        /// These equal the default values of Mode and ContainerType, since each is the first member
        /// of its enum.
        /// </summary>
        public static readonly RegistPopup.EMode DEFAULT_MODE = RegistPopup.EMode.Regist;
        public static readonly RegistPopup.EContainer DEFAULT_CONTAINER = RegistPopup.EContainer.TypeA;

        /// <summary>
        /// 닫기 버튼
        /// </summary>
        public CUIButton BtnClose;
        /// <summary>
        /// 스킬 전체 리셋 버튼
        /// </summary>
        public CUIButton BtnResetSkill;
        /// <summary>
        /// 스킬 세트 교체 버튼
        /// </summary>
        public CUIButton BtnSwapSkillSet;
        public CUIButton BtnChangeMode;
        public RegistPopup.EMode Mode { get; private set; }
        public RegistPopup.EContainer ContainerType { get; private set; }
        /// <summary>
        /// 등록 슬롯들
        /// </summary>
        public List<RegistSlot> RegistSlots;

        public GameObject SkillTypeA;
        public GameObject SkillTypeB;

        public void SetMode(RegistPopup.EMode mode)
        {
            // Each RegistSlot.SetType call disables both of its buttons first, so exactly one is
            // left enabled per slot.
            foreach (var slot in RegistSlots)
            {
                if (mode == RegistPopup.EMode.Regist)
                {
                    slot.SetType(true);
                }
                else
                {
                    slot.SetType(false);
                }
            }

            if (mode == RegistPopup.EMode.Regist)
            {
                // The first argument is false in Regist mode and true otherwise; the second is
                // always true.
                BtnChangeMode.SetState(false, true);
            }
            else
            {
                BtnChangeMode.SetState(true, true);
            }

            // The mode is recorded only after all slots and the button have been updated.
            Mode = mode;
        }

        public void SetContainer(RegistPopup.EContainer container)
        {
            // Both layouts are hidden first, so switching never leaves two shown. A value outside
            // the two enum members leaves neither shown, but it is still stored.
            SkillTypeA.SetActive(false);
            SkillTypeB.SetActive(false);

            if (container == RegistPopup.EContainer.TypeA)
            {
                SkillTypeA.SetActive(true);
            }
            else if (container == RegistPopup.EContainer.TypeB)
            {
                SkillTypeB.SetActive(true);
            }

            ContainerType = container;
        }

        public void SetActiveEffect(bool active)
        {
            foreach (var slot in RegistSlots)
            {
                // With false, each effect is only disabled. With true, each is initialized again
                // before being enabled, so it restarts rather than resuming.
                if (active == false)
                {
                    slot.Effect.Disable();
                    continue;
                }

                slot.Effect.Initialize();
                slot.Effect.Enable();
            }
        }
    }
}
