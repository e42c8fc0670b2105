/*
 * Holds inspector-set references for the in-game mini dungeon buff purchase widget: buff icons,
 * the toggle and buy buttons, and the list, empty and active state objects.
 */
namespace NGameObject.NControl.NMainInterface
{
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UnityEngine;

    public class MiniDungeonInGameBuyBuff : MonoBehaviour
    {
        [HideInInspector]
        public bool IsBuyAllBuff;
        public List<CUISprite> BuffIconSpriteList;
        public GameObject ActiveBuffSet;
        public CUIButton ToggleButton;
        public CUIButton BuyButton;
        public GameObject ListSet;
        public GameObject EmptyBuffSet;
        public GameObject ActiveSet;
    }
}
