/*
 * Resets one account time record, chosen by a type index read from the packet, then raises the
 * matching reset event with that type.
 */
namespace Logic.NProtocol.NState.NRun.NOperate
{
    public class SN_ResetAccountTimeRecord : IPacket
    {
        #region Constructors
        public SN_ResetAccountTimeRecord() { }

        public uint Code { get { return NCode.Game.Operate.SN_ResetAccountTimeRecord; } }
        #endregion

        #region Public Function
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool depend_true = true; bool ret;

            int type;
            ret = reader.Read(out type);
            Swift.Infra.Trace.Assert(depend_true == ret);

            // Types not below the InitTime length are dropped before the enum cast. For example,
            // with a length of 3, a type of 3 returns without resetting or raising anything.
            if (type >= Logic.Static.Entity.Account.TimeRecord.InitTime.Length) return;
            Logic.NFeature.NProperty.TimeRecordAccount.EType flagType = (Logic.NFeature.NProperty.TimeRecordAccount.EType)type;

            Logic.Static.Entity.Account.TimeRecord.Init(flagType);
            Logic.NEvent.Static.GameOperate.OnResetAccountTimeRecord(flagType);
        }
        #endregion
    }
}
