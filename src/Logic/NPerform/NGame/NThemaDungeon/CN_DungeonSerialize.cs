/*
 * Posts a thema-dungeon serialize packet that holds only its protocol code, with no fields
 * written. Send builds the command and calls Execute right away. The command keeps no state, so
 * every instance behaves the same.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon
{
    public class CN_DungeonSerialize : ICommand
    {
        // Constructor
        public CN_DungeonSerialize() {
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.CN_DungeonSerialize {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.CN_DungeonSerialize);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send() {
            CN_DungeonSerialize c = new CN_DungeonSerialize();
            c.Execute();
        }
    }
}
