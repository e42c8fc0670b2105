/*
 * Holds the UI references for a package panel: name, icon, grade sprite, description and the list
 * of contained items.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NCommon
{
    using UIBase.NComponent;
    using UnityEngine;

    public class BasePackageItems : MonoBehaviour
    {
        public CUIText TextName;
        public CUISprite ItemIcon;
        public CUISprite ItemGrade;
        public CUIText TextItemDescription;
        public CUIListNew ItemList;
    }
}
