/*
 * Reads a character number, name, job index and level index with no ack and forwards them to the
 * seal-view event. If the character number cannot be read, it returns without raising the event.
 */
namespace Logic.NProtocol.NState.NRun.NGuild
{
    class QA_ReadSealView : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Guild.QA_ReadSealView; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            System.Boolean parseFlag;

            parseFlag = reader.Read(out System.UInt64 charNo);
            if (false == parseFlag) { return; }

            parseFlag = reader.Read(out System.String name);
            parseFlag = reader.Read(out System.Int32 jobIndex);
            parseFlag = reader.Read(out System.Int32 levelIndex);

            Logic.NEvent.Static.GameGuild.OnReadSealView(charNo, name, jobIndex, levelIndex);
        }
    }
}
