/*
 * Forwards a pet action drop notice. It reads a drop number, a drop type and a drop name,
 * asserting each Read separately, and passes them to the game-user event. Its code is taken from
 * the Result group, not the User group.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Swift.Infra.Network.Packet;

    internal class SN_PetActionNotify : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.Result.SN_PetActionNotify;
            }
        }

        public void Execute(Reader reader)
        {
            //드랍정보
            int dropNo;
            bool read = reader.Read(out dropNo);
            Swift.Infra.Trace.Assert(read);

            {
                ushort nDropType;
                string szDropName;
                read = reader.Read(out nDropType);
                Swift.Infra.Trace.Assert(read);

                read = reader.Read(out szDropName);
                Swift.Infra.Trace.Assert(read);

                Logic.NEvent.Static.GameUser.OnPetActionNotify(dropNo, nDropType, szDropName);
            }
        }
    }
}
