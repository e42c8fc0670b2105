/*
 * Posts a thema-dungeon auto-hunt change request that carries only its protocol code and no
 * payload. Send creates the command and executes it immediately. Description formats string.Empty,
 * so it reads as just the command name.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NThemaDungeon
{
    public class CN_ChangeAutoHunt : ICommand
    {
        // Constructor
        public CN_ChangeAutoHunt() {
        }

        // Description
        public string Description {
            get { return string.Format("ThemaDungeon.CN_ChangeAutoHunt {0}", string.Empty); }
        }

        // Execute
        public void Execute() {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.ThemaDungeon.CN_ChangeAutoHunt);
            Static.Entity.Channel.Post(w);
        }

        // Static
        public static void Send() {
            CN_ChangeAutoHunt c = new CN_ChangeAutoHunt();
            c.Execute();
        }
    }
}
