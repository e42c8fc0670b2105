/*
 * Holds only the OK button reference for the upgrade failure popup.
 */
using UnityEngine;

namespace NGameObject.NControl.NItemPopupUpgradePopup
{
    public class FailPopup : MonoBehaviour
    {

        /// <summary>
        /// OKボタン
        /// </summary>
        public UIBase.NComponent.CUIButton OkButton;

    }
}
