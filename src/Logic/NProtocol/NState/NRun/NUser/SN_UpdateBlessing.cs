/*
 * Refreshes blessing state from the packet after a successful ack. The grade and enabled state are
 * captured first so the change can be classified afterwards. A switch from disabled to enabled
 * sets Change, and the event reports whether the grade differs from before.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using NFeature;
    using Swift.Infra.Network.Packet;

    /// <summary>
    /// 각인 정보를 갱신한다
    /// </summary>
    internal class SN_UpdateBlessing : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_UpdateBlessing;
            }
        }

        public void Execute(Reader reader)
        {
            using (Code.Ack headerAck = new Code.Ack(reader))
            {
                if (!headerAck.Success)
                    return;

                Account account = Logic.Static.Entity.Account;
                NTable.NFlyweight.NStatic.MapleGrade.Flyweight prevMapleGrade = account.Blessing.Grade;
                bool prevEnabled = account.Blessing.IsEnable();

                // The snapshots must be taken before Deserialize, which overwrites the grade and
                // the enabled state they compare against.
                account.Blessing.Deserialize(reader);

                bool curEnabled = account.Blessing.IsEnable();
                if (!prevEnabled && curEnabled)
                {
                    // Change is only ever set here; when the state stays enabled or becomes
                    // disabled it keeps whatever value it had.
                    account.Blessing.Change = true;
                }

                // gradeUpdated ends false when both grades are null or the two are Equal. It is
                // true for null to a grade, a grade to null, or two different grades.
                bool gradeUpdated = true;

                if (account.Blessing.Grade != null)
                {
                    if (prevMapleGrade != null && prevMapleGrade.Equals(account.Blessing.Grade))
                    {
                        gradeUpdated = false;
                    }
                }
                else
                {
                    if (prevMapleGrade == null)
                    {
                        gradeUpdated = false;
                    }
                }

                Logic.NEvent.Static.GameUser.OnUpdateBlessing(gradeUpdated);
            }
        }
    }
}
