/*
 * Holds a set item popup's name text, info list and close button, plus a string-keyed map of
 * SetStatListItem entries.
 */
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopup
{
    public class SetItemPopup : MonoBehaviour
    {
        // Inspector
        public CUIText Name;
        public CUIListNew InfoList;
        public CUIButton CloseButton;

        // PublicValue
        private Dictionary<string, SetStatListItem> nameTree = new Dictionary<string, SetStatListItem>();
        /// <summary>
        /// Returns the map itself, not a copy, so callers fill and clear it. The map starts empty.
        /// </summary>
        public Dictionary<string, SetStatListItem> NameTree
        {
            get
            {
                return nameTree;
            }
        }
    }
}
