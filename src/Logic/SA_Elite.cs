/*
 * Handles the server's replies to the client's elite-dungeon requests: creating or quick-entering
 * a room, inviting, reviving with an item, opening, changing room, selecting a reward, starting
 * and extending time. Each handler except SA_ReturnPosition checks the Ack first and returns
 * without reading on failure; SA_ReturnPosition has no Ack and reads nothing. SA_Create and
 * SA_QuickEnter share one entry sequence. It looks up the Place flyweight for the received index,
 * clears ReviveState, switches the user's world, warps, posts an enter message with the user's own
 * name and opens the room UI. Last, it copies the free revive count from the newly assigned world,
 * which depends on the world assignment coming first. Payload fields are read in the fixed order
 * the server writes them.
 */
using Swift.Infra;

namespace Logic
{
    namespace NProtocol
    {
        namespace NState
        {
            namespace NRun
            {
                namespace NElite
                {
                    /// <summary>
                    /// Private-room creation reply: the payload is a single ushort place index for
                    /// the room the user is moved into.
                    /// </summary>
                    internal class SA_Create : IPacket
                    {
                        public SA_Create()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_Create; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                ushort elite_index;
                                ret = reader.Read(out elite_index);
                                Trace.Assert(ret == assert);

                                // The index is resolved in the world Place table; the rest of the
                                // sequence uses the flyweight's World and the flyweight itself for
                                // the warp.
                                NTable.NFlyweight.NWorld.Place.Flyweight flyweight = NTable.NFlyweight.NWorld.Place.Static.Instance.Container.SearchIndex(elite_index);
                                Trace.Assert(null != flyweight);

                                // ReviveState is cleared before the warp, so the new map starts
                                // with it false.
                                Logic.Static.Entity.User.Property.World.ReviveState = false;
                                Logic.Static.Entity.User.Property.World.Flyweight = flyweight.World;
                                Logic.NEvent.Static.GameWorld.OnWarp(flyweight);
                                Logic.NEvent.Static.GameElite.OnEnterMsg(Logic.Static.Entity.User.Property.Player.CharName);
                                // true opens the private-room variant of the room UI;
                                // SA_QuickEnter opens the public one instead.
                                Logic.NEvent.Static.GameElite.OpenPrivateRoomUI(true);
                                // Reads World.Flyweight, assigned a few lines above, so this must
                                // stay after that assignment; the free revive count always comes
                                // from the newly entered world.
                                Logic.Static.Entity.User.Property.Player.ReviveCount = Logic.Static.Entity.User.Property.World.Flyweight.ReviveCount;
                            }
                        }
                    }

                    /// <summary>
                    /// Invite-friend reply: reads the invited character's name and raises OnInvite.
                    /// </summary>
                    internal class SA_InviteFriend : IPacket
                    {
                        public SA_InviteFriend()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_InviteFriend; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                string charname;
                                ret = reader.Read(out charname);
                                Trace.Assert(ret == assert);

                                Logic.NEvent.Static.GameElite.OnInvite(charname);
                            }
                        }
                    }

                    /// <summary>
                    /// Same body as SA_InviteFriend with a different code, so guild-member and
                    /// friend invites end in the same OnInvite handler.
                    /// </summary>
                    internal class SA_InviteGuilder : IPacket
                    {
                        public SA_InviteGuilder()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_InviteGuilder; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                string charname;
                                ret = reader.Read(out charname);
                                Trace.Assert(ret == assert);

                                Logic.NEvent.Static.GameElite.OnInvite(charname);
                            }
                        }
                    }

                    /// <summary>
                    /// Item-revive reply with no payload. The cash revive count is increased before
                    /// OnRevive is raised, so anything reacting to the revive sees the updated
                    /// count.
                    /// </summary>
                    internal class SA_ItemRevive : IPacket
                    {
                        public SA_ItemRevive()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_ItemRevive; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                Logic.Static.Entity.User.Property.Elite.AddCashReviveCount();
                                Logic.NEvent.Static.GameWorld.OnRevive();
                            }
                        }
                    }

                    /// <summary>
                    /// Open reply with no payload; success raises OnOpen.
                    /// </summary>
                    internal class SA_OpenElite : IPacket
                    {
                        public SA_OpenElite()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_OpenElite; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                Logic.NEvent.Static.GameElite.OnOpen();
                            }
                        }
                    }

                    /// <summary>
                    /// Quick-enter reply: either reports that a pending move is blocking entry, or
                    /// enters a public room with the time-extension data granted on entry.
                    /// </summary>
                    internal class SA_QuickEnter : IPacket
                    {
                        public SA_QuickEnter()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_QuickEnter; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                // 위치이동 대기 중인지.
                                bool away_pending = false;
                                // away_pending is the first field. When true, the method raises
                                // OnAwayPending and returns before reading anything else, leaving
                                // GameServer.AwayCallback as it was.
                                ret = reader.Read(out away_pending);
                                if (true == away_pending)
                                {
                                    Logic.NEvent.Static.GameJoin.OnAwayPending();
                                    return;
                                }
                                // AwayCallback is cleared only on the path where no move is
                                // pending and entry goes ahead.
                                Logic.Static.Entity.GameServer.AwayCallback = null;

                                ushort elite_index;
                                ret = reader.Read(out elite_index);

                                // 입장시에 지급된 시간연장 아이템으로 연장될 시간(분단위).
                                uint extend_time;
                                ret = reader.Read(out extend_time);

                                // 입장시 지급된 시간연장 아이템 사용가능 여부.
                                bool extend_use;
                                ret = reader.Read(out extend_use);

                                Trace.Assert(assert == ret);

                                // From here the entry sequence matches SA_Create, except that the
                                // public-room UI receives the extension flag and minutes read
                                // above.
                                NTable.NFlyweight.NWorld.Place.Flyweight flyweight = NTable.NFlyweight.NWorld.Place.Static.Instance.Container.SearchIndex(elite_index);
                                Trace.Assert(null != flyweight);

                                Logic.Static.Entity.User.Property.World.ReviveState = false;
                                Logic.Static.Entity.User.Property.World.Flyweight = flyweight.World;
                                Logic.NEvent.Static.GameWorld.OnWarp(flyweight);
                                Logic.NEvent.Static.GameElite.OnEnterMsg(Logic.Static.Entity.User.Property.Player.CharName);
                                Logic.NEvent.Static.GameElite.OpenPublicRoomUI(extend_use, extend_time);
                                Logic.Static.Entity.User.Property.Player.ReviveCount = Logic.Static.Entity.User.Property.World.Flyweight.ReviveCount;
                            }
                        }
                    }

                    /// <summary>
                    /// Return-position notice: it has no Ack and no payload, and only raises
                    /// OnReturnPosition.
                    /// </summary>
                    internal class SA_ReturnPosition : IPacket
                    {
                        public SA_ReturnPosition()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_ReturnPosition; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            Logic.NEvent.Static.GameElite.OnReturnPosition();
                        }
                    }

                    /// <summary>
                    /// Room-change reply: reads a uint character index and raises the same
                    /// OnRoomChange used by SN_RoomChange.
                    /// </summary>
                    internal class SA_RoomChange : IPacket
                    {
                        public SA_RoomChange()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_RoomChange; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                // Character index.
                                uint index;
                                ret = reader.Read(out index);
                                Trace.Assert(ret == assert);

                                Logic.NEvent.Static.GameElite.OnRoomChange(index);
                            }
                        }
                    }

                    /// <summary>
                    /// Reward-selection reply: stores the chosen reward index on the user's world
                    /// property and raises OnBasicSelected.
                    /// </summary>
                    internal class SA_SelectReward : IPacket
                    {
                        public SA_SelectReward()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_SelectReward; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                uint index;
                                ret = reader.Read(out index);
                                Trace.Assert(ret == assert);

                                NFeature.User user = Logic.Static.Entity.User;
                                // The uint index is cast to int for selectIndex; indices in reward
                                // lists are small positions, such as 0 or 1 from SN_Reward's loop.
                                user.Property.World.selectIndex = (int)index;
                                // rewardSelect is reset to false here; SN_Reward checks it before
                                // recording the user's own selection.
                                user.Property.World.rewardSelect = false;
                                Logic.NEvent.Static.GameElite.OnBasicSelected(index);
                            }
                        }
                    }

                    /// <summary>
                    /// Start reply: only the Ack is checked; a successful start reads nothing and
                    /// raises no event.
                    /// </summary>
                    internal class SA_Start : IPacket
                    {
                        public SA_Start()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_Start; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                            }
                        }
                    }

                    /// <summary>
                    /// Time-extend reply: reads the renewed personal time in minutes and raises
                    /// OnTimeExtend.
                    /// </summary>
                    internal class SA_TimeExtend : IPacket
                    {
                        public SA_TimeExtend()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SA_TimeExtend; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                // 개인 타임 연장 사용 시 갱신된 시간 값(분 단위).
                                uint extend_time;
                                ret = reader.Read(out extend_time);
                                Trace.Assert(ret == assert);

                                Logic.NEvent.Static.GameElite.OnTimeExtend(extend_time);
                            }
                        }
                    }
                }
            }
        }
    }
}
