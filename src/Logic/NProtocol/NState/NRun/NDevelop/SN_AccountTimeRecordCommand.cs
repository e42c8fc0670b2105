/*
 * Reads a time type and a DateTime and stores the time in the account time record. The exception
 * is the two types that the existing comment marks as handled on the client.
 */
using Logic.NFeature.NProperty;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_AccountTimeRecordCommand : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_AccountTimeRecordCommand; } }

        public void Execute(Reader reader)
        {
            bool r;

            // The int comes first and is cast to EType, so the packet layout is the type, then the
            // time.
            int timeType;
            reader.Read(out timeType);
            System.DateTime time;
            r = reader.Read(out time);
            Swift.Infra.Trace.Assert(r);

            TimeRecordAccount.EType check = (TimeRecordAccount.EType)timeType;

            if (check != TimeRecordAccount.EType.initDailyDuty && check != TimeRecordAccount.EType.eventPackagePurchaseLimit) // 서버에서 처리하지 않고 클라이언트에서 각자 처리
                Logic.Static.Entity.Account.TimeRecord.SetTime((TimeRecordAccount.EType)timeType, time);
        }
	}
}
