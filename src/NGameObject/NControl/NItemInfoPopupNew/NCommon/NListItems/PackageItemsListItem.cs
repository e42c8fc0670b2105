/*
 * Holds the widgets of one row in a package item list: normal and selected boxes, icon, grade,
 * stack count, name, bonus mark, cost, period and a detail button.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NCommon.NListItems
{
    using UIBase.NComponent;
    using UIBase.NObject.NList;
    using UnityEngine;

    public class PackageItemsListItem : UIListItem
    {
        public GameObject DefaultBoxObject;
        public GameObject SelectedBoxObject;
        public CUISprite ItemIcon;
        public CUISprite ItemGrade;
        public CUIText TextStackCount;
        public CUIText TextName;
        public GameObject BonusObject;
        public CUIText TextCost;
        public CUIText TextPeriod;
        public CUIButton BtnDetail;
    }
}
