/*
 * Reads a party list reply whose payload depends on an EType code: a world group list, a world
 * party state with an auto-join offer, or only the auto-join flag. The last two share the same
 * auto-join handling: a system message on each change, the player's AutoJoin updated,
 * AutoJoinBlock cleared when auto-join is off, and OnAutomaticJoin raised.
 */
using NGameProcess.NField.NFunction.NUI;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_ReadPartyListGroup : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_ReadPartyListGroup; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            using (var lResult = new Code.Ack(reader))
            {
                if (!lResult.Success)
                    return;

                bool verify;
                verify = reader.Read(out ushort eType); Trace.Assert(next == verify);

                if (eType == (ushort)EType.WorldGroup)
                {
                    verify = reader.Read(out ushort value);

                    Logic.Static.Entity.PartyGroup.ReadGroupList(value, reader);
                }
                else if (eType == (ushort)EType.World)
                {
                    verify = reader.Read(out ushort value);
                    verify = reader.Read(out bool isAutoEnter);
                    verify = reader.Read(out ulong expiredDate);
                    verify = reader.Read(out uint entryCount);
                    verify = reader.Read(out string roomCode);

                    // Messages fire only on a change. AutoJoin false with isAutoEnter true shows
                    // the set message, AutoJoin true with isAutoEnter false shows the release
                    // message, and an unchanged state shows none.
                    if (Logic.Static.Entity.User.Property.Player.AutoJoin == false && isAutoEnter)
                        SystemMessage.Notify("Party_AutomaticJoin_Set");
                    else if (Logic.Static.Entity.User.Property.Player.AutoJoin == true && isAutoEnter == false)
                        SystemMessage.Notify("Party_AutomaticJoin_Release");

                    Logic.Static.Entity.User.Property.Player.AutoJoin = isAutoEnter;
                    if (Logic.Static.Entity.User.Property.Player.AutoJoin == false) { Logic.Static.Entity.User.Property.Player.AutoJoinBlock = false; }

                    GameParty.OnAutomaticJoin(Logic.Static.Entity.User.Property.Player.AutoJoin);

                    // A join check runs only when auto-join is on, value is above zero and
                    // AutoJoinBlock is false. Because the block is cleared only when auto-join
                    // turns off, a block set earlier still suppresses the check here.
                    if (isAutoEnter == true &&
                        value > 0 &&
                        Logic.Static.Entity.User.Property.Player.AutoJoinBlock == false)
                    {
                        GameParty.OnCheckJoinPossible(expiredDate, entryCount, roomCode);
                    }
                }
                else
                {
                    // Any code other than WorldGroup and World, whether AutomaticJoinState or an
                    // unknown value, reads only the auto-join flag.
                    verify = reader.Read(out bool isAutoEnter);

                    if (Logic.Static.Entity.User.Property.Player.AutoJoin == false && isAutoEnter)
                        SystemMessage.Notify("Party_AutomaticJoin_Set");
                    else if (Logic.Static.Entity.User.Property.Player.AutoJoin == true && isAutoEnter == false)
                        SystemMessage.Notify("Party_AutomaticJoin_Release");

                    Logic.Static.Entity.User.Property.Player.AutoJoin = isAutoEnter;
                    if (Logic.Static.Entity.User.Property.Player.AutoJoin == false) { Logic.Static.Entity.User.Property.Player.AutoJoinBlock = false; }

                    GameParty.OnAutomaticJoin(Logic.Static.Entity.User.Property.Player.AutoJoin);
                }
            }
        }

        /// <summary>
        /// The values are 0, 1 and 2 in declaration order and are compared against the ushort read
        /// from the packet.
        /// </summary>
        public enum EType
        {
            WorldGroup = 0, World, AutomaticJoinState,
        }
    }
}
