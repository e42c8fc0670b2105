/*
 * Item name and probability texts for one entry of an elite booty row.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NEliteDungeonBootyPopup
{
    public class SetItem : MonoBehaviour
    {
        public CUIText TextItemName;
        public CUIText TextProbability;

    }
}
