/*
 * Confirmation popup that lists the items being bought. Init clears the rows left over from the
 * previous use.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStore.NPopup
{
    public class ItemBuyConfirm : MonoBehaviour
    {
        public CUIListNew ConfirmItemList;
        public CUIButton BtnConfirm;

        public void Init()
        {
            // Each row's game object is destroyed before the list is cleared. Destroy runs at the
            // end of the frame, so indexing the list during the loop stays valid.
            for (int i = 0; i < this.ConfirmItemList.ListItem.Count; ++i)
            {
                var m_item = this.ConfirmItemList.ListItem[i];
                Object.Destroy(m_item.Item.gameObject);
            }
            this.ConfirmItemList.ListItem.Clear();
        }
    }
}
