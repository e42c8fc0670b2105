/*
 * Updates one account limiter. It reads remaining playtime, type, count, next remaining time, view
 * and end time, in that order, and stores them under the type. It then raises a change event
 * carrying the type and count.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;
    using Logic.NFeature.NProperty;

    internal class SN_UpdateAccountLimiter : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_UpdateAccountLimiter;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            bool read;

            long remainedPlaytime;
            read = reader.Read(out remainedPlaytime);

            int type;
            read = reader.Read(out type);

            int count;
            read = reader.Read(out count);

            long nextRemainedTime;
            read = reader.Read(out nextRemainedTime);

            int view;
            read = reader.Read(out view);

            System.DateTime endTime;
            read = reader.Read(out endTime);

            // read is overwritten by each Read, so the assert sees only the result of the end-time
            // read.
            Swift.Infra.Trace.Assert(primitive == read);


            // Types of 11 and above trip the assert and are dropped without any update; for
            // example, 10 is stored but 11 is not.
            if (type >= 11)
            {
                Swift.Infra.Trace.Assert(false);
                return;
            }

            //갱신한다
            Logic.Static.Entity.Account.AccountLimiter.Insert((AccountLimiter.EType)type, count, endTime, nextRemainedTime, view, remainedPlaytime);

            //자원이 변경되었다는 메세지를 발생시킨다.
            Logic.NEvent.Static.GameUser.OnUpdateAccountLimiter((NFeature.NProperty.AccountLimiter.EType)type, count);
        }
    }
}
