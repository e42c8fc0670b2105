/*
 * Holds inspector-set references for the mini dungeon panel: a buy button, buff icon sprites,
 * empty text, and the panel with its toggle button.
 */
namespace NGameObject.NControl.NMainInterface
{
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UnityEngine;

    public class MiniDungeonPanel : MonoBehaviour
    {
        [HideInInspector]
        public bool IsBuyAllBuff;
        public CUIButton BuyButton;
        public List<CUISprite> BuffIconSpriteList;
        public GameObject EmptyText;
        public GameObject Panel;
        public CUIButton ToggleButton;
    }
}
