/*
 * Tab header for the duty screen's main list, with separate texts for active and inactive looks, a
 * button and a reward mark.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty
{
    public class CombinedDutyMajorTabListItem : UIBase.NObject.NList.UIListItem
    {
        public UIBase.NComponent.CUIText ActiveTabTitle;
        public UIBase.NComponent.CUIText NonActiveTabTitle;

        public UIBase.NComponent.CUIButton Button;

        public GameObject RewardMark;
    }
}
