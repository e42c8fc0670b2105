/*
 * Raises the dojo open event after a successful ack; a failed ack returns first. The event call
 * sits outside the using block, so the ack is disposed before it runs.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NMulungDojo
{
    internal class QA_Open : IPacket
    {
        public QA_Open() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.QA_MulungDojoOpen;
            }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (var a = new Code.Ack(reader))
            {
                if (a.Success == false)
                {
                    return;
                }
            }

            Logic.NEvent.Static.GameThemaDungeon.OnMulungDojoOpen();
        }
    }
}
