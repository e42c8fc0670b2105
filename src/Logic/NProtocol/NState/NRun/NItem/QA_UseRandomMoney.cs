/*
 * Handles the reply to a random money item. On failure the payload holds three long old balances,
 * and the fail event is raised with them unless any of the three is zero. On success it reads a
 * money type and an amount and raises the success event with them.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseRandomMoney : IPacket
    {
        public QA_UseRandomMoney() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseRandomMoney; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    // The failure payload is read before deciding whether to notify, so the reader
                    // always consumes all three values.
                    long oldCopper;
                    if_bool_out = reader.Read(out oldCopper);
                    long oldDalant;
                    if_bool_out = reader.Read(out oldDalant);
                    long oldEtin;
                    if_bool_out = reader.Read(out oldEtin);
                    Trace.Assert(if_true == if_bool_out);

                    // Any zero balance suppresses the fail event. For example, old values (100, 0,
                    // 5) return silently, while (100, 7, 5) raise the event.
                    if (0 == oldCopper || 0 == oldDalant || 0 == oldEtin)
                    {
                        return;
                    }
                    Logic.NEvent.Static.GameItem.OnUseRandomMoneyFail(oldCopper, oldDalant, oldEtin);
                    return;
                }

                // Result
                int resultMoneyType;
                if_bool_out = reader.Read(out resultMoneyType);

                long resultMoneyAmount;
                if_bool_out = reader.Read(out resultMoneyAmount);

                Trace.Assert(if_true == if_bool_out);

                // The money type is passed as a raw int, and no balance is updated in this
                // handler.
                Logic.NEvent.Static.GameItem.OnUseRandomMoneySuccess(resultMoneyType, resultMoneyAmount);
            }
        }
    }
}
