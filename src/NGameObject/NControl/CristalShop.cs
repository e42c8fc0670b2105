/*
 * Holds the shop screen's display, cart and item-purchase popup, with BtnClose registered for back
 * navigation.
 */
using Logic;
using NGameObject.NControl.NCristalShop;
using NGameObject.NControl.NCristalShop.NPopup;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class CristalShop : IControl
    {
        public GameObject WaitingInputBlock;

        public CUIButton BtnClose;

        public NCristalShop.Display Display;

        public Cart Cart;

        public ItemSelectBuy PopupItemSelectBuy;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.BtnClose);
        }

        public override void SetTutorial()
        {
        }

        /// <summary>
        /// Resets all three parts in order: the display, then the cart, then the purchase popup.
        /// </summary>
        public void Close()
        {
            this.Display.Init();
            this.Cart.Close();
            this.PopupItemSelectBuy.Init();
        }
    }
}
