/*
 * Pairs a package item panel with the close button of its popup.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NCommon
{
    using UIBase.NComponent;
    using UnityEngine;

    public class BasePackageItemsSet : MonoBehaviour
    {
        public BasePackageItems BaseItem;
        public CUIButton BtnClose;
    }
}
