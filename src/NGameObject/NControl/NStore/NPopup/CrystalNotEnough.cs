/*
 * Popup with cancel and confirm buttons. Its Init has nothing to reset, but ItemSelectBuy.Init
 * still calls it along with the other popups.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStore.NPopup
{
    public class CrystalNotEnough : MonoBehaviour
    {
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;

        public void Init()
        {
        }
    }
}
