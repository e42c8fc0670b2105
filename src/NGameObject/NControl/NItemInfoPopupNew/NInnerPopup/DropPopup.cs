/*
 * Fills and shows an inner popup from InnerPopupDrop data: icon, name, stack count and an optional
 * grade sprite, with the Confirm handler on the confirm button and Close on the cancel button.
 */
using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NDropPopup;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopupNew.NInnerPopup
{
    public class DropPopup : AInnerPopup
    {
        public CUISprite ItemIcon;
        public CUISprite ItemGrade;

        public CUIText ItemName;
        public CUIText ItemCount;

        public CUIButton ConfirmButton;
        public CUIButton CancelButton;

        public override void Open(InnerPopupInfoData innerPopupInfoData)
        {
            // Cast with as, so data of any other type gives null and the first field read throws.
            InnerPopupDrop innerPopupDrop = innerPopupInfoData as InnerPopupDrop;

            gameObject.SetActive(true);

            ItemIcon.SetSpriteCustomSize(innerPopupDrop.IconName, 2);

            ItemName.SetText(innerPopupDrop.ItemName);
            ItemCount.SetText((long)innerPopupDrop.StackCount);

            // The grade sprite is shown and set only when ItemGradeActive is true; otherwise
            // GradeName is ignored and the sprite stays hidden.
            if (innerPopupDrop.ItemGradeActive == false)
            {
                ItemGrade.gameObject.SetActive(false);
            }
            else
            {
                ItemGrade.gameObject.SetActive(true);
                ItemGrade.SetSprite(innerPopupDrop.GradeName);
            }

            ConfirmButton.Handler = new Confirm();
            CancelButton.Handler = new Close();
        }
    }
}
