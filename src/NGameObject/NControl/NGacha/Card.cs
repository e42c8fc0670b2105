/*
 * Holds the scene references for one card: its item icon, its grade sprite, and text labels for
 * name, type, level and upgrade. It has no behavior of its own.
 */
using Logic.NTable.NFlyweight.NItem;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NGacha
{
    public class Card : MonoBehaviour
    {
        public UIBase.NComponent.CUIItemIcon Icon;
        public UIBase.NComponent.CUISprite Grade;
        public UIBase.NComponent.CUIText Upgrade;
        public UIBase.NComponent.CUIText ItemName;
        public UIBase.NComponent.CUIText ItemType;
        public UIBase.NComponent.CUIText ItemLevel;
    }
}
