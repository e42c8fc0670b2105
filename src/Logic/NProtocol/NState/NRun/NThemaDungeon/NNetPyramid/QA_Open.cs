/*
 * Raises the net pyramid open event when the open request succeeds; a failed ack returns with no
 * event.
 */
namespace Logic.NProtocol.NState.NRun.NThemaDungeon.NNetPyramid
{
    internal class QA_Open : IPacket
    {
        public QA_Open() { }

        public uint Code
        {
            get
            {
                return NCode.Game.ThemaDungeon.QA_NetPyramidOpen;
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

                Logic.NEvent.Static.GameThemaDungeon.OnNetPyramidOpen();
            }
        }
    }
}
