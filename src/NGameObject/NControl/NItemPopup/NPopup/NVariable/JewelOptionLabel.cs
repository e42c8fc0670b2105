/*
 * Holds the label text and the value text for one jewel option row.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable {
    public class JewelOptionLabel : MonoBehaviour {
        public CUIText TextJewelOptionLabel;
        public CUIText TextJewelOptionValue;
    }
}
