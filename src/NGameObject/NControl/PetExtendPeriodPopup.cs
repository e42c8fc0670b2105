
/*
 * Pet period extension popup holding the icon, remaining-time text, buttons, period list,
 * SlotIndex and SelectPeriod. Every LateUpdate it looks up the slot at SlotIndex in the user's pet
 * deck. It then rewrites RemainTime from the slot item's period end and the server-derived local
 * time. A missing slot or an infinite period leaves the text untouched.
 */
using Swift.Infra;

using System;
using System.Text;

using UIBase.NComponent;

using UnityEngine;

namespace NGameObject.NControl
{
    public class PetExtendPeriodPopup : IControl
    {
        public CUISprite PetIcon;
        public CUIText RemainTime;
        public CUIButton OkButton;
        public CUIButton CancelButton;
        public CUIListNew PeriodList;

        public byte SlotIndex { get; set; }
        public Logic.NTable.NFlyweight.NItem.LabelPeriod.Flyweight SelectPeriod { get; set; }

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CancelButton);
        }

        private void LateUpdate()
        {
            Logic.NFeature.NProperty.PetDeck.Slot slot = null;
            Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(this.SlotIndex, out slot);

            if (null == slot)
                return;

            if(slot.item.Period.IsInfinite)
                return;

            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            StringBuilder stringBuilder = new StringBuilder();
            // An end time at or before now shows the Korean text for an expired period.
            if (slot.item.Period.EndTime <= now)
            {
                stringBuilder.Append("기간 만료");
            }
            else
            {
                // Zero days, hours or minutes are left out, but seconds are always written.
                // Example: 1 day, 0 hours, 5 minutes and 3 seconds gives "1일 5분 3초".
                TimeSpan dateTime = slot.item.Period.EndTime - now;

                if (0 < dateTime.Days)
                {
                    stringBuilder.Append(dateTime.Days);
                    stringBuilder.Append("일 ");
                }

                if (0 < dateTime.Hours)
                {
                    stringBuilder.Append(dateTime.Hours);
                    stringBuilder.Append("시간 ");
                }

                if (0 < dateTime.Minutes)
                {
                    stringBuilder.Append(dateTime.Minutes);
                    stringBuilder.Append("분 ");
                }
                
                stringBuilder.Append(dateTime.Seconds);
                stringBuilder.Append("초");
            }

            this.RemainTime.SetText(stringBuilder.ToString());
            
        }
    }
}
