using UnityEngine;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NSkillPopup
{
    /// <summary>
    /// A single shortcut slot in the register popup.
    /// </summary>
    public class RegistSlot : MonoBehaviour
    {
        public UISprite Icon;

        public CUIButton BtnRegist;
        public CUIButton BtnUnregist;
        public CUISpriteAnim Effect;

        public GameObject EffectObject;
        /// <summary>
        /// The light that marks a slot whose skill was just changed.
        /// </summary>
        public CUISpriteAnim SlotLightEffect;

        /// <summary>
        /// 예외 텍스트
        /// </summary>
        public CUIText Label;
        /// <summary>
        /// 스킬 없음 표시 아이콘
        /// </summary>
        public GameObject PlusIcon;

        public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight Flyweight { get; set; }

        public void SetType(bool isRegistType)
        {
            // Both buttons are disabled first so only the one for the current mode ends up
            // enabled.
            BtnRegist.Disable();
            BtnUnregist.Disable();

            if (isRegistType == false)
            {
                BtnUnregist.Enable();
            }
            else
            {
                BtnRegist.Enable();
            }
        }

        public void Clear(bool isAttackKey = false)
        {
            // Empties the slot and shows the plus icon that marks a slot with no skill.
            Icon.spriteName = "blank64";
            Flyweight = null;
            SetPlusIcon(true);

            if (isAttackKey)
            {
                // 공격키에 다시 보간해준다.
                var sprite = BtnRegist.Basic.GetComponent<UISprite>();
                // Only the empty attack sprite is swapped back, so a custom sprite on the attack
                // key is left alone.
                if (sprite.spriteName == "button_attack_empty")
                {
                    sprite.spriteName = "button_attack";
                }
            }
        }

        public void SetPlusIcon(bool set)
        {
            PlusIcon.SetActive(set);
        }

        /// <summary>
        /// Showing plays the light from its first frame; hiding stops it.
        /// </summary>
        public void ShowSlotLightEffect(bool show)
        {
            SlotLightEffect.gameObject.SetActive(show);
            if (show)
                SlotLightEffect.Play();
            else
                SlotLightEffect.Stop();
        }
    }
}
