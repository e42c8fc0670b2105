/*
 * Festival tab row keyed by Days, with inactive and active texts, a new mark and a lock object,
 * all set by other code.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty.NEvent.NFestival
{
    public class FestivalTabListItem : UIBase.NObject.NList.UIListItem
    {
        public int Days { get; set; }
        public UIBase.NComponent.CUIButton Button;
        public UIBase.NComponent.CUIText BasicText;
        public UIBase.NComponent.CUIText ActiveText;
        public GameObject NewMark;
        public GameObject Lock;
    }
}
