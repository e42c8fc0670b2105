/*
 * Stat row for the ring lists, holding a name text and a value text.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty.NEvent
{
    public class RingStatListItem : UIBase.NObject.NList.UIListItem
    {
        public UIBase.NComponent.CUIText Name;
        public UIBase.NComponent.CUIText Value;
    }
}
