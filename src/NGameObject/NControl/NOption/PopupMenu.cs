/*
 * PopupItem is a list row with a label, a button and a string Code. PopupMenu.Insert appends a row
 * to its scroll list, sets the row's text and code, and gives the row's button a fresh handler
 * object.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NOption
{
    public class PopupItem : UIBase.NObject.NList.UIListItem
    {
        public UILabel label;
        public CUIButton button;

        public string Code { get; set; }
    }

    public class PopupMenu : MonoBehaviour
    {
        public UISprite frame;
        public CUIListNew scroll;

        /// <summary>
        /// Assumes the list's row object carries a PopupItem component; every inserted row gets its
        /// own handler instance.
        /// </summary>
        public void Insert(string msg, string code)
        {
            UIListItem item = scroll.Add(new ListItem(), false);
            NGameObject.NControl.NOption.PopupItem uiItem = item.GetComponent<NGameObject.NControl.NOption.PopupItem>();
            uiItem.label.text = msg;
            uiItem.Code = code;
            uiItem.button.Handler = new NGameProcess.NField.NHandler.NControl.NOption.PopupItem();
        }
    }
}
