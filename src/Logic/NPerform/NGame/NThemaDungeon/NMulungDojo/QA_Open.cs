/*
 * Posts the dojo open request, a packet with the protocol code and no payload. The command holds
 * no fields, so Send simply creates one and runs Execute immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon.NMulungDojo
{
    public class QA_Open : ICommand
    {
        // Constructor
        public QA_Open() {
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.QA_MulungDojoOpen {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.QA_MulungDojoOpen);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send() {
            QA_Open q = new QA_Open();
            q.Execute();
        }
    }
}
