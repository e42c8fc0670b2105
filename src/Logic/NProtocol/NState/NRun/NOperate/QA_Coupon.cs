/*
 * Handles the coupon-use reply. Whatever the ack says, it calls Recv on the user's coupon
 * property, then reports the ack's error code through OnCouponResult and writes a trace line.
 */
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;


namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [QA_Coupon] 쿠폰 사용
    ///</summary>
    //  =============================================================================
    class QA_Coupon : IPacket
    {
        //  =========================================================================
        public QA_Coupon()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_Coupon; } 
        }
        //  =========================================================================
        public void	Execute( Swift.Infra.Network.Packet.Reader reader )
        {
            using(Code.Ack ack = new Code.Ack(reader)) 
            {
                // This runs for every ack, successful or not; the error code passed below is what
                // lets the listener tell outcomes apart.
                Logic.Static.Entity.User.Property.Coupon.Recv();

                Logic.NEvent.Static.GameOperate.OnCouponResult(ack.Error);
                Trace.WriteLine("Success");
            }
        }
        //  =========================================================================

    }
}
