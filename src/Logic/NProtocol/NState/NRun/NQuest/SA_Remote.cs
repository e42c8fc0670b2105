
/*
 * Raises the quest failure event when the ack for a remote quest request fails. A successful ack
 * does nothing here.
 */
namespace Logic.NProtocol.NState.NRun.NQuest
{
    public class SA_Remote : IPacket
    {
        #region Constructors
        public SA_Remote() { }
        public uint Code { get { return NCode.Game.Quest.SA_Remote; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success) Logic.NEvent.Static.GameQuest.OnFail();
            }
        }
        #endregion
    }
}
