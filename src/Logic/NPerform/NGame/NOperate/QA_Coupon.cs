/*
 * Posts a coupon-code request together with a token read from the toy facade. Send builds the
 * command and executes it in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class QA_Coupon : ICommand
    {
        private string couponCode;
        private string toyToken;

        public QA_Coupon(string couponCode)
        {
            this.couponCode = couponCode;
            // The token is captured when the command is built, not when Execute runs. It is left
            // out of Description.
            this.toyToken = NGameObject.NToy.Static.Instance.Facade.Token;
        }

        public string Description
        {
            get { return string.Format("Operate.QA_Coupon : {0}", couponCode); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.QA_Coupon);
            writer.Write(couponCode);
            writer.Write(toyToken);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string couponCode)
        {
            QA_Coupon cmd = new QA_Coupon(couponCode);
            cmd.Execute();
        }
    }
}
