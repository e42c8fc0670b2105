/*
 * Posts a mail-accept request with the mail number and a flag saying whether it is account mail.
 * Send builds the command and executes it in one call.
 */
namespace Logic.NPerform.NGame.NMail
{
    class CQ_Accept
    {
        private long mailNo;
        private bool isAccountMail;

        public CQ_Accept(long mailNo, bool isAccountMail)
        {
            this.mailNo = mailNo;
            this.isAccountMail = isAccountMail;
        }

        #region " Logic "
        public string Description
        {
            get { return string.Format("NMail.CQ_Accept : {0} / {1}", mailNo, isAccountMail); }
        }

        public void Execute()
        {
            Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(268634880u);
            // Body order is mailNo as a long, then isAccountMail as a bool.
            writer.Write(mailNo);
            writer.Write(isAccountMail);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(long mailNo, bool isAccountMail)
        {
            CQ_Accept cmd = new CQ_Accept(mailNo, isAccountMail);
            cmd.Execute();
        }

        #endregion

    }


}
