/*
 * A list row that exposes only a reward button.
 */
using UIBase;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NLinkedDuty
{
    public class LinkedDutyListItem : UIListItem
    {
        public CUIButton ButtonReward;
    }
}
