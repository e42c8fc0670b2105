/*
 * A popup with three child panels, for item selection, confirmation and result, and PopupEnable
 * shows one of them per call. The popup itself opens and closes through the base Enable and
 * Disable.
 */
using UnityEngine;

namespace NGameObject.NControl
{
    public class InocentItemPopup : IControl
    {       
        public enum Type
        {
            SelectItem,
            Confirm,
            Result
        }

        public NInocentItemPopup.InocentItemSelectItem InocentItemSelectItem;
        public NInocentItemPopup.InocentItemConfirm InocentItemConfirm;
        public NInocentItemPopup.InocentItemResult InocentItemResult;
        

        /// <summary>
        /// This override is empty, so Enable's back-button step does nothing for this popup.
        /// </summary>
        public override void SetBackButton()
        {
            
        }
        /// <summary>
        /// This only toggles the children; while the popup's own GameObject is inactive, nothing
        /// appears until Enable is called.
        /// </summary>
        public void PopupEnable(Type type)
        {
            // Each case sets all three children, so the panel from the previous step is hidden
            // whatever state came before. A value outside the enum changes nothing.
            switch (type)
            {
                case Type.SelectItem:
                    InocentItemSelectItem.gameObject.SetActive(true);
                    InocentItemConfirm.gameObject.SetActive(false);
                    InocentItemResult.gameObject.SetActive(false);
                    break;
                case Type.Confirm:
                    InocentItemSelectItem.gameObject.SetActive(false);
                    InocentItemConfirm.gameObject.SetActive(true);
                    InocentItemResult.gameObject.SetActive(false);
                    break;
                case Type.Result:
                    InocentItemSelectItem.gameObject.SetActive(false);
                    InocentItemConfirm.gameObject.SetActive(false);
                    InocentItemResult.gameObject.SetActive(true);
                    break;
            }
        }

        
    }
}
