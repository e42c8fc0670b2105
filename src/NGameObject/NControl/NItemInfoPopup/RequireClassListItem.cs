/*
 * List row for one class name, shown on a back label and repeated on a front label when active.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopup
{
    public class RequireClassListItem : UIListItem
    {
        public CUIText FrontLabel;
        public CUIText BackLabel;

        /// <summary>
        /// BackLabel always gets the text. FrontLabel is hidden when inactive and then keeps
        /// whatever text it had before.
        /// </summary>
        public void SetLabel(string text, bool active)
        {
            BackLabel.SetText(text, false);

            FrontLabel.gameObject.SetActive(active);
            if (active)
                FrontLabel.SetText(text, false);
        }
    }
}
