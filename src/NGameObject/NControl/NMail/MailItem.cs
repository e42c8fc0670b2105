/*
 * A mail list row showing the attachment's icon and amount and the time left before the mail
 * expires. SetAttach records the attachment type and sets the icon. For plain message mail it
 * swaps in the message-receive label and hides the remaining-time and value widgets. SetRemainTime
 * builds the time-left text from the server clock. LateUpdate re-runs it with EndTime about once a
 * minute, so EndTime should be set, and SetAttach called first, for the message-mail check to
 * work.
 */
using System;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;
using ItemBinary = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using ItemStatic = ClientLogic.Table.NFlyweight.NItem.Item.Static;
using Language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static;

namespace NGameObject.NControl.NMail
{
    public class MailItem : UIListItem
    {
        public CUIButton BtnAccept;
        public CUIText TextMailType;
        public CUIText TextTitle;
        public CUIText TextMessage;
        public CUIText TextAttachValue;
        public CUIText TextRemainTime;
        public CUISprite MailTypeIcon;
        public CUISprite AttachIcon;
        public GameObject lblAcceptReceiveLabel;
        public GameObject lblAcceptMessageReceiveLabel;
        public GameObject lblRemainText;
        public GameObject remainTextFrame;

        /// <summary>
        /// Stays 0 until SetAttach runs. SetRemainTime reads it through AttachType.
        /// </summary>
        private int attachType = 0;
        /// <summary>
        /// Starting at DateTime.MinValue makes the first gap in LateUpdate measure from the
        /// earliest possible time.
        /// </summary>
        private DateTime lastUpdateTime = DateTime.MinValue;

        public long MailNo
        {
            get;
            set;
        }

        public DateTime EndTime
        {
            get;
            set;
        }

        public bool IsAccountMail
        {
            get;
            set;
        }

        public int AttachType
        {
            get { return this.attachType; }
        }

        public void SetAttach(int attachType, long attachKey, int attachValue)
        {
            this.attachType = attachType;
            switch (attachType)
            {
                // Both currency codes share one icon and show the value as "X n".
                case (int)ItemCode.CODE_GAMEMONEY:
                case (int)ItemCode.CODE_BLOODSTONE:
                    AttachIcon.SetSpriteCustomSize("post_cash_icon01");
                    TextAttachValue.SetText("X " + attachValue);
                    break;
                case (int)ItemCode.CODE_ADVENTURE_COOLTIME_STANDARD:
                case (int)ItemCode.CODE_ADVENTURE_COOLTIME_EXTEND:
                    AttachIcon.SetSpriteCustomSize("tro_icon11");
                    TextAttachValue.SetText("X " + attachValue);
                    break;
                case (int)ItemCode.CODE_RELIC_POINT:
                    AttachIcon.SetSpriteCustomSize("goldleaf_icon");
                    TextAttachValue.SetText("X " + attachValue);
                    break;
                case (int)ItemCode.CODE_HEROEXP:
                    // attachKey is narrowed to int to look up the item table. If nothing is found,
                    // the method returns early and leaves the icon and text unchanged.
                    ItemBinary itemBinary = ItemStatic.Instance.BinaryContainer.SearchIndex((int)attachKey);
                    if (null == itemBinary)
                    {
                        return;
                    }
                    else
                    {
                        AttachIcon.SetSpriteCustomSize(itemBinary.IconName, 2);
                        TextAttachValue.SetText("X " + attachValue);
                    }
                    break;
                case (int)ItemCode.CODE_MUREUNG_POINT:
                    AttachIcon.SetSpriteCustomSize("icon_mureung");
                    TextAttachValue.SetText("X " + attachValue);
                    break;
                case (int)ItemCode.CODE_MAILMESSASE:    // 일반메일의 아이템 아이콘
                    AttachIcon.SetSpriteCustomSize("icon_normal_mail");
                    // Message mail passes the value as a long with no "X " prefix. The widget is
                    // hidden just below anyway.
                    TextAttachValue.SetText((long)attachValue);
                    break;
                // Any other code stores the type but changes no widget.
                default:
                    break;
            }
            if(this.attachType == (int)ItemCode.CODE_MAILMESSASE)
            {
                this.lblAcceptMessageReceiveLabel.SetActive(true);
                this.lblAcceptReceiveLabel.SetActive(false);
                this.lblRemainText.SetActive(false);
                this.remainTextFrame.SetActive(false);
                this.TextAttachValue.SetActive(false);
            }
        }

        public void SetRemainTime(DateTime expireTime)
        {
            // Message mail shows no expiry, so the label is hidden and no text is built.
            if (this.AttachType == (int)ItemCode.CODE_MAILMESSASE)
            {
                this.TextRemainTime.SetActive(false);
                return;
            }
            DateTime nowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            System.Text.StringBuilder str = new System.Text.StringBuilder();

            bool isOn = false, isOn2 = false;

            TimeSpan r2 = expireTime - nowTime;

            // Spans of 365 days or more use 365-day years and leftover days only, e.g. 800 days
            // gives 2 years and 70 days, with hours and minutes left out.
            if(365 <= r2.Days)
            {
                int nYear = r2.Days / 365;
                int nDay = r2.Days - (nYear * 365);
                string strTemp = Language.Instance.GetMessage("UI_MailItem_Remain_Year");

                str.Append(nYear);
                str.Append(strTemp + " ");
                
                strTemp = Language.Instance.GetMessage("UI_MailItem_Remain_Day");
                str.Append(nDay);
                str.Append(strTemp);
            }
            else
            {
                if (0 < r2.Days)
                {
                    string strTemp = Language.Instance.GetMessage("UI_MailItem_Remain_Day");
                    str.Append(r2.Days);
                    str.Append(strTemp + " ");
                    isOn = true;
                }

                // Hours are shown when nonzero or when days were shown, so 2 days and 0 hours
                // still prints the 0-hour part.
                if (0 < r2.Hours || isOn)
                {
                    string strTemp = Language.Instance.GetMessage("UI_MailItem_Remain_Hour");
                    str.Append(r2.Hours);
                    str.Append(strTemp + " ");
                    isOn2 = true;

                    // With no days left and fewer than 12 hours remaining, the label turns red.
                    if(12 > r2.Hours && !isOn)
                    { this.TextRemainTime.SetColor(UIBase.ReferenceCollection.FontColor.RED); }
                }

                // Minutes are added for any non-negative value. For example, 3 days 4 hours 5
                // minutes builds day, hour and minute parts, each followed by a space.
                if (0 <= r2.Minutes)
                {
                    string strTemp = Language.Instance.GetMessage("UI_MailItem_Remain_Min");
                    str.Append(r2.Minutes);
                    str.Append(strTemp + " ");

                    // Reached with no hours part only when days and hours are both 0, so under an
                    // hour left is also red.
                    if(!isOn2)
                    { this.TextRemainTime.SetColor(UIBase.ReferenceCollection.FontColor.RED); }
                }
            }

            // Checked after the text is built: at 18250 days (50 × 365) or more, the built text is
            // discarded and the unlimited message is shown instead.
            if(18250 <= r2.Days)
            {
                string unLimitedTime = Language.Instance.GetMessage("MailItem_Remain_UnLimited");
                this.TextRemainTime.SetText(unLimitedTime);
                return;
            }

            this.TextRemainTime.SetText(str.ToString());
        }

        void LateUpdate()
        {
            // TimeSpan.Minutes is the 0–59 minute component, not TotalMinutes. The refresh runs
            // when that component is at least 1, and then the current time is stored.
            TimeSpan gap = Swift.Infra.Clock.Static.ServerTime.LocalTime() - this.lastUpdateTime;
            if (1 <= gap.Minutes)
            {
                this.lastUpdateTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                SetRemainTime(this.EndTime);
            }
        }
    }
}
