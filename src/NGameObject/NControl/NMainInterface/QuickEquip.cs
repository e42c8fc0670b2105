/*
 * References for the quick equip popup: icon and grade sprites, a name, equip and close buttons,
 * an effect, and two Ability layouts. Ability is serializable, so its container, icons and texts
 * can be set in the inspector.
 */
namespace NGameObject.NControl.NMainInterface
{
    using System;
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UnityEngine;

    public class QuickEquip : MonoBehaviour
    {
        public CUISprite Icon;
        public CUISprite Grade;
        public Ability SingleAbility;
        public Ability DoubleAbility;
        public CUIText Name;
        public CUIButton EquipButton;
        public CUIButton CloseButton;
        public CUIPackedSprite Effect;

        [Serializable]
        public class Ability
        {
            public GameObject Container;
            public List<CUISprite> Icons;
            public List<CUIText> Texts;
        }
    }
}
