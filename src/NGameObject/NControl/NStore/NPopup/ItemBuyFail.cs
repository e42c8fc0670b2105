/*
 * Failure popup with a description text and a confirm button; its Init has nothing to reset.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStore.NPopup
{
    public class ItemBuyFail : MonoBehaviour
    {
        public CUIButton BtnConfirm;
        public CUIText TextDescription;
        public void Init()
        {
        }
    }
}
