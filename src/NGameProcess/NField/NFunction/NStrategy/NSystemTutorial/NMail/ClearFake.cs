namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NMail
{
    using NGameObject.NControl;
    using NGameObject.NObject;

    /// <summary>
    /// 메일에 삽입된 가짜데이터를 제거하는 전략
    /// </summary>
    public class ClearFake : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Mail_ClearFake"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            // If the mailbox is not open, nothing is removed and the fake mail stays in the
            // account mail data.
            var field = Static.Instance.Field;
            if(null == field.MailBox || null == field.MailBox.Control) { return; }

            // 삽입된 가짜메일을 삭제합니다.
            Logic.NEvent.Static.GameMail.OnRemoveMail(-1, 0);
        }
    }
}
