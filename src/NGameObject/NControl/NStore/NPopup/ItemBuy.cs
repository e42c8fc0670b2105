/*
 * Purchase popup with a price notice and cancel and confirm buttons. Init resets the notice to
 * zero.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStore.NPopup
{
    public class ItemBuy : MonoBehaviour
    {
        public CUIText TextPriceNotice;
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;

        public void Init()
        {
            this.TextPriceNotice.SetText(0);
        }
    }
}
