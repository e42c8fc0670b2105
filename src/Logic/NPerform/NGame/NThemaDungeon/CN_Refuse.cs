/*
 * Posts a thema-dungeon refuse packet carrying a ushort infra index and a long dungeon number.
 * Send wraps construction and Execute in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon
{
    public class CN_Refuse : ICommand
    {
        // Constructor
        private ushort infraIndex;
        private long dungeonNo;
        public CN_Refuse(ushort infraIndex, long dungeonNo) {
            this.infraIndex = infraIndex;
            this.dungeonNo = dungeonNo;
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.CN_Refuse {0} / {1}", infraIndex, dungeonNo); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.CN_Refuse);
            // The infra index is written before the dungeon number, and that order is the payload
            // layout. Swapping the two writes changes what the packet carries.
            w.Write(infraIndex);
            w.Write(dungeonNo);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send(ushort infraIndex, long dungeonNo) {
            CN_Refuse c = new CN_Refuse(infraIndex, dungeonNo);
            c.Execute();
        }
    }
}
