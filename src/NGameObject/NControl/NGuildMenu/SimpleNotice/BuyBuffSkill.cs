/*
 * Holds the buff skill purchase notice: cancel and confirm buttons, price, skill name and ability
 * texts, and an icon sprite; it has no logic, so callers fill them.
 */
using UnityEngine;
using UIBase.NComponent;
using Logic.NFeature;
using Swift.Infra.Basis;
using ClientLogic.Table.NFlyweight.NLanguage;
using UIBase.NObject;
namespace NGameObject.NControl.NGuildMenu.SimpleNotice {
    // Component
    public class BuyBuffSkill : MonoBehaviour {
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;
        public CUIText TextPrice;
        public CUIText TextSkillName;
        public CUIText TextAbility;
        public UISprite IconSprite;

        public BuyBuffSkill () {
        }
    }
}
