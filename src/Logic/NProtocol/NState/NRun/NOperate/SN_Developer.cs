/*
 * Handles the developer notice by reading one bool and storing it as
 * Logic.Static.Entity.Developer.
 */
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;


namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [SN_Developer] 개발자 여부
    ///</summary>
    //  =============================================================================
    class SN_Developer : IPacket
    {
        //  =========================================================================
        public SN_Developer()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.SN_Developer; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool read;

            bool developer;
            read = reader.Read(out developer);

			// If the read fails, the handler returns early and the previous developer flag stays
			// in place.
			if (!read)
				return;

			// Each successful notice overwrites the flag, so the server can set it to true or back
			// to false.
			Logic.Static.Entity.Developer = developer;			
		}
        //  =========================================================================
    }
}
