/*
 * Clears the user's enter-sent flag as soon as the start answer arrives, before the ack is
 * checked, so the flag resets on failure too. Only success raises the dojo start event.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NMulungDojo
{
    internal class QA_Start : IPacket
    {
        public QA_Start() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.QA_MulungDojoStart;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
			Logic.Static.Entity.User.ThemaDungeon.enterSend = false;

            using (var a = new Code.Ack(reader))
            {
                if (a.Success == false)
                {
                    return;
                }

                Logic.NEvent.Static.GameThemaDungeon.OnMulungDojoStart();
            }
        }
    }
}
