/*
 * Updates stamina. It reads an option flag, a stamina count and an expanded stamina count, stores
 * both counts on the account using the same option and the current server tick, then raises the
 * join-flow event. The event receives only the base count.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Clock;
    using Swift.Infra.Network.Packet;

    internal class SN_UpdateStamina : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_UpdateStamina;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            bool read;
            bool option;
            int staminaCount;
            int expandStaminaCount;

            read = reader.Read(out option);
            read = reader.Read(out staminaCount);
            read = reader.Read(out expandStaminaCount);

            Swift.Infra.Trace.Assert(primitive == read);

            // Both setters are given the same ServerTick value, so the two counts are recorded
            // against the same instant.
            Logic.Static.Entity.Account.SetStamina(option, staminaCount, Logic.Static.Entity.ServerTick);
            Logic.Static.Entity.Account.SetExpandStamina(option, expandStaminaCount, Logic.Static.Entity.ServerTick);
            Logic.NEvent.Static.GameJoin.OnUpdateStamina(option, staminaCount);
        }
    }
}
