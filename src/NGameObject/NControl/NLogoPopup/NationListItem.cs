/*
 * A list row for picking a nation: a button, the nation's name text and a selection marker object.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NLogoPopup
{
    public class NationListItem : UIListItem
    {
        public CUIButton Button;
        public CUIText NationText;
        public GameObject SelectIcon;
    }
}
