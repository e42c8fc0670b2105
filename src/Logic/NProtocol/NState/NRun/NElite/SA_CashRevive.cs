/*
 * Completes a cash revive. On success it reads the cash spent, subtracts it from the account
 * balance, bumps the elite cash revive count and raises GameWorld.OnRevive. A failed ack changes
 * nothing.
 */
#region

using Logic.NEvent;
using static Logic.NEvent.Static;
using Logic.NPerform.NGame.NWorld;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NElite
{
    internal class SA_CashRevive : IPacket
    {
        public SA_CashRevive()
        {
        }

        public uint Code
        {
            get { return (uint) 268635147; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            using (var ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }

                bool __state = reader.Read(out uint cash);

                Trace.Assert(__assert == __state);

                long currentCash = Logic.Static.Entity.Account.Cash;
                // The uint cash is widened to long before the subtraction, so the result can drop
                // below zero: a balance of 100 minus 150 gives -50.
                Logic.Static.Entity.Account.Cash = currentCash - cash;

                Logic.Static.Entity.User.Property.Elite.AddCashReviveCount();

                GameWorld.OnRevive();
            }
        }

    }
}
