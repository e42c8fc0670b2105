/*
 * Posts a check notice carrying a seed string on the entity's channel. Send builds the command and
 * executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
    public class CN_XignCodeCheck : ICommand
    {
        string seed;

        public CN_XignCodeCheck(string seed)
        {
            this.seed = seed;
        }

        public string Description
        {
            get { return string.Format("Operate.CN_XignCodeCheck : {0}", seed); }
        }

        public void Execute()
        {
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.Operate.CN_XignCodeCheck);
            // The seed is the whole body, and it also appears unchanged in Description.
            writer.Write(seed);

            Static.Entity.Channel.Post(writer);
        }

        public static void Send(string seed)
        {
            CN_XignCodeCheck cmd = new CN_XignCodeCheck(seed);
            cmd.Execute();
        }
    }
}
