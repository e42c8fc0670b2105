/*
 * Reads a gold apple notice (item number, character name, attraction flag) and passes it to the
 * game user event, unless the name matches the local player's character name or the name read
 * failed.
 */
namespace Logic.NProtocol.NState.NRun.NOperate
{
    class SN_GoldAppleNotice : IPacket
    {
        #region Constructors
        public SN_GoldAppleNotice() { }

        public uint Code { get { return NCode.Game.Operate.SN_GoldAppleNotice; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;
            int itemNo;
            // Fields are read in wire order: item number, name, then attraction flag. Reordering
            // these reads would misparse the packet.
            ret = reader.Read(out itemNo);

            string userName;
            ret = reader.Read(out userName);
            Swift.Infra.Trace.Assert(depend_true == ret);

            bool useAttraction;
            reader.Read(out useAttraction);

            //자기자신은 noti 못받음. 
            if ((userName != Logic.Static.Entity.User.Property.Player.CharName) && ret)
                Logic.NEvent.Static.GameUser.OnGoldAppleNoitce("GoldApple_Notice", userName, itemNo, useAttraction);
        }

        #endregion
    }
}
