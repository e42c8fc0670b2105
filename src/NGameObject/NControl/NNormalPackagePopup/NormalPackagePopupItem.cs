/*
 * List item for one event package product. It holds the product row, a Purchase value, the
 * localized product, a linked product, and the image and price widgets.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject;
using Logic.NTable.NDynamic;

namespace NGameObject.NControl.NNormalPackagePopup
{
    public class NormalPackagePopupItem : ListItem
    {
        public EventPackage.Product Product { get; set; }
        public Purchase Purchase { get; set; }
        public NGameObject.NPurchase.LocalizedProduct LocalProduct { get; set; }
        public EventPackage.Product LinkProduct { get; set; }
        public CUISprite ProductImage;
        public CUIText PriceText;
    }
}
