/*
 * Posts a thema-dungeon time-extend packet that contains only its protocol code. Send constructs a
 * stateless command and executes it at once. Description renders as the command name followed by
 * an empty argument.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon
{
    public class CN_TimeExtend : ICommand
    {
        // Constructor
        public CN_TimeExtend() {
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.CN_TimeExtend {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.CN_TimeExtend);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send() {
            CN_TimeExtend c = new CN_TimeExtend();
            c.Execute();
        }
    }
}
