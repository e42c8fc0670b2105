/*
 * Holds a set-item popup's name, info list and close button, plus a map from strings to set stat
 * rows.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NCommon
{
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UnityEngine;

    public class SetItemPopup : MonoBehaviour
    {
        public CUIText Name;
        public CUIListNew InfoList;
        public CUIButton BtnClose;
        private Dictionary<string, NGameObject.NControl.NItemInfoPopup.SetStatListItem> nameTree = new Dictionary<string, NGameObject.NControl.NItemInfoPopup.SetStatListItem>();

        /// <summary>
        /// Returns the popup's own dictionary instance, so entries that callers add or remove
        /// change the popup's map.
        /// </summary>
        public Dictionary<string, NGameObject.NControl.NItemInfoPopup.SetStatListItem> NameTree
        {
            get
            {
                return this.nameTree;
            }
        }
    }
}
