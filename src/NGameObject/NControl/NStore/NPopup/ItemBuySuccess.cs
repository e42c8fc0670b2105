/*
 * Success popup whose Init clears EventItemCheck, the only state it holds besides its widgets.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStore.NPopup
{
    public class ItemBuySuccess : MonoBehaviour
    {
        public CUIButton BtnConfirm;
        public CUIText TextDescription;
        public bool EventItemCheck;

        public void Init()
        {
            this.EventItemCheck = false;
        }
    }
}
