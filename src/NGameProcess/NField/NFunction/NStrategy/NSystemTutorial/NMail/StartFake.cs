/*
 * Adds one fake mail to the account mailbox for the tutorial and then switches the mail UI to the
 * account tab. The mail is created with number -1, which is the number Mail ClearFake passes to
 * OnRemoveMail to delete it.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NMail
{
    using System;
    using static Logic.NFeature.NProperty.Mail;
    using NGameObject.NControl;
    using NGameObject.NObject;
    using Swift.Infra;

    /// <summary>
    /// 메일에 가짜데이터를 삽입하는 전략
    /// </summary>
    public class StartFake : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Mail_StartFake"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            var field = Static.Instance.Field;
            // With no loaded mailbox control, no mail is added.
            if(null == field.MailBox || null == field.MailBox.Control) { return; }

            MailBox control = field.MailBox.Control;

            // 가짜 메일을 가계정우편에 삽입합니다.
            DateTime nowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // Mail number -1 is what identifies this mail for removal. It expires 30 days after
            // the current server time converted to local time.
            Data mailData = new Data(-1, 0, "Mail_SortEvent_EliteReward_Memo", nowTime, nowTime.AddDays(30.0d), 6, 2002, 1, MailType.Account, 0, 0);
            Logic.Static.Entity.Account.Mail.DataTree.Add(mailData.MailNo, mailData);
            // MailCount is incremented together with the DataTree insert, so the count includes
            // the fake mail.
            ++Logic.Static.Entity.Account.Mail.MailCount;
            
            // Raising OnChangeTab for the account type makes the UI show the tab that now holds
            // the fake mail.
            Logic.NEvent.Static.GameMail.OnChangeTab(MailType.Account);
        }
    }
}
