/*
 * Holds the sell popup's widgets: the item icon, the count and price texts, and the sell, cancel,
 * count plus and count minus buttons.
 */
using UnityEngine;
using UIBase.NComponent;

using NBase;

namespace NGameObject.NControl.NItemInfoPopup
{
    public class SellPopup : MonoBehaviour
    {
        public CUISprite ItemIcon;
        public CUIText SellCount;
        public CUIText SellPrice;
        public CUIButton SellButton;
        public CUIButton CancelButton;
        public CUIButton CountPlusButton;
        public CUIButton CountMinusButton;
    }
}
