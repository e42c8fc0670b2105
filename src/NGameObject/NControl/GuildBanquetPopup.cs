/*
 * Guild banquet popup that recomputes banquet state from the guild's BanquetTree on each
 * LateUpdate and toggles its labels and buttons to match. A banquet whose end time is still ahead
 * makes the popup show a countdown to that end. Otherwise, banquets registered since today's
 * midnight are counted against creatMaxBanquetCount. If slots remain, the real open button and the
 * remaining-count text are shown; if not, the dummy button is shown with a countdown to the next
 * midnight.
 */
#region

using System;
using NGameProcess.NField.NFunction;
using Swift.Infra.Clock;
using UIBase.NComponent;

#endregion

namespace NGameObject.NControl
{
	
	using CUIListNew = UIBase.NComponent.CUIListNew;
    
   

    public class GuildBanquetPopup : IControl
    {
        public CUIText RemainTime;

        public CUIText CanCreatCount;
        public CUIText CanCreatCountDesc;

        public CUIListNew BanquestList;
        public CUIButton OpenBanquet;
        public CUIButton OpenBanquetDummy;

        public CUIButton Close;

        public CUIText LeftTime;

        public UnityEngine.GameObject EmptyList;

        public UnityEngine.GameObject Clock;

        public override void SetBackButton()
        {
            // Pushes this control itself onto StackControl rather than a close button, unlike the
            // other popups here.
            StackControl.Push(this);
        }

       
        private void LateUpdate()
        {
            Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;

            bool possibleBanquet = false;
            int usedTodayBanquetCount = 0; //오늘 개최한 잔치 수
            DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();

            // Midnight of today and of tomorrow in server local time: the first bounds which
            // banquets count as today's, and the second is where the cooldown countdown ends.
            DateTime curDate = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
            DateTime nextDate = curDate;
            nextDate = nextDate.AddDays(1);

            DateTime remainBanquetTime = new DateTime();


            // Stops at the first banquet still running; once one is found, the running branch
            // below wins and the count no longer affects the display.
            foreach (Logic.NFeature.Guild.GuildBanquet banquet in guild.BanquetTree.Values)
            {
                //개최하는중이라면 
                if (Swift.Infra.Clock.Static.ServerTime.LocalTime() < banquet.endTime)
                {
                    possibleBanquet = true;
                    remainBanquetTime = banquet.endTime;
                    break;
                }
                else
                {
                    // A banquet registered exactly at midnight still counts as today's, because
                    // only strictly earlier registrations are skipped.
                    if (curDate > banquet.registTime)
                    {
                        continue;
                    }


                    ++usedTodayBanquetCount;
                }
            }


            bool canCreateBanquet = true;

            // Example: with a maximum of 2 and 2 held today creation is off; with 1 held,
            // creatableNum below is 1.
            if (guild.creatMaxBanquetCount <= usedTodayBanquetCount)
            {
                canCreateBanquet = false;
            }

            RemainTime.Enable();
            // Three display states: no banquet running with slots left, a banquet running, and no
            // banquet running with today's slots used up.
            if ((possibleBanquet == false) && (canCreateBanquet == true))
            {
                LeftTime.Disable();
                CanCreatCount.Enable();
                CanCreatCountDesc.Enable();
                Clock.gameObject.SetActive(false);

                //지금 잔치를 개최할수 있습니다.
                string temp = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage
                    ("UIBanquet_Possible");

                RemainTime.SetText(temp);

                int creatableNum = guild.creatMaxBanquetCount - usedTodayBanquetCount;
                string strTemp = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage
                    ("UIBanquet_Possible_Count");

                string num = string.Format(strTemp, creatableNum);

                CanCreatCount.SetText(num);


                // Only one of the real and dummy open buttons is enabled at a time, in every
                // branch.
                OpenBanquet.Enable();
                OpenBanquetDummy.Disable();
            }
            else
            {
                LeftTime.Enable();

                CanCreatCountDesc.Disable();
                CanCreatCount.Disable();

                Clock.gameObject.SetActive(true);

                if (possibleBanquet)
                {
                    string temp = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage
                        ("UIBanquet_RemainCheckTime");

                    LeftTime.SetText(temp);

                    //남음 잔치 시간보내기
                    TimeSpan remainTime = remainBanquetTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();
                    string strTemp = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.
                        GetMessage
                            ("UIBanquet_RemainTime");

                    // Days are not included; the format receives hours, minutes and seconds as
                    // arguments 0 to 2.
                    string createTime = string.Format(strTemp, remainTime.Hours, remainTime.Minutes,
                        remainTime.Seconds);

                    RemainTime.SetText(createTime);


                    OpenBanquet.Disable();
                    OpenBanquetDummy.Enable();
                }
                else
                {
                    string temp = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage
                        ("UIBanquet_CoolCheckTime");

                    LeftTime.SetText(temp);

                    // Counts down to the next midnight; at 21:15:30 it passes 2, 44 and 30.
                    TimeSpan remainTime = nextDate - Swift.Infra.Clock.Static.ServerTime.LocalTime();
                    string strTemp = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.
                        GetMessage
                            ("UIBanquet_RemainTime");

                    string createTime = string.Format(strTemp, remainTime.Hours, remainTime.Minutes,
                        remainTime.Seconds);

                    RemainTime.SetText(createTime);

                    OpenBanquet.Disable();
                    OpenBanquetDummy.Enable();
                }
            }
        }
    }
}
