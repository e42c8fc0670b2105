/*
 * A list item for one crystal charge product, keeping the purchase, event package product and
 * localized product it stands for, along with the widgets that display them.
 */
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;
using Logic.NTable.NDynamic;
using NGameObject.NPurchase;

namespace NGameObject.NControl.NCristalCharge
{
    public class CristalChargeItem : ListItem
    {
        public CUISprite Background;

        public CUIText TitleText;

        public CUIText PriceText;

        public CUISprite PriceIcon;

        public CUISprite ProductIcon;

        public CUIText CountText;

        public CUIText BonusCountText;

        public GameObject Limited;

        public CUIText LimitedTitle;

        public CUIText LimitedRemainCount;

        public Logic.NTable.NDynamic.EventPackage.Product Product { get; private set; }

        public Logic.NTable.NDynamic.Purchase Purchase { get; private set; }

        public NGameObject.NPurchase.LocalizedProduct LocalProduct { get; private set; }

        /// <summary>
        /// Settable from outside, unlike the three product properties, which only Initialize
        /// assigns.
        /// </summary>
        public string PopupDescription { get; set; }
        /// <summary>
        /// Stores the three references and blanks every visible field: texts are emptied, the
        /// product icon becomes blank64, the limited badge is hidden and its texts cleared, and
        /// both count labels are shrunk to 10 by 10. Prices, counts and titles are not filled in
        /// here.
        /// </summary>
        public void Initialize(Logic.NTable.NDynamic.Purchase purchase, Logic.NTable.NDynamic.EventPackage.Product product, NGameObject.NPurchase.LocalizedProduct localProduct)
        {
            this.Purchase = purchase;
            this.Product = product;
            this.LocalProduct = localProduct;


            this.TitleText.SetText(string.Empty);
            this.PriceText.SetText(string.Empty);
            this.ProductIcon.SetSprite("blank64");
            this.CountText.SetText(string.Empty);
            this.CountText.Label.SetDimensions(10, 10);
            this.BonusCountText.SetText(string.Empty);
            this.BonusCountText.Label.SetDimensions(10, 10);
            this.Limited.SetActive(false);
            this.LimitedTitle.SetText(string.Empty);
            this.LimitedRemainCount.SetText(string.Empty);
        }
    }
}
