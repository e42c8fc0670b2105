/*
 * Handles elite-dungeon notifications pushed by the server. Apart from SN_Clear, which is wrapped
 * in an Ack, each reads its fields straight from the reader in fixed order, asserts the reads and
 * raises a Logic.NEvent.Static.GameElite handler. Several handlers share state on
 * Logic.Static.Entity.User. The world property's WarpTree is rebuilt by SN_MapInfo and updated
 * entry by entry by SN_ChangeWarpState. The reward PairTree is rebuilt by SN_Reward and
 * SN_OneMoreReward. The elite EliteDungeonTree is emptied by SN_InitEliteTimeRecord, filled by
 * SN_InsertEliteTimeRecord and edited by SN_UpdateEliteTimeRecord. These pairs need order: map
 * info before warp-state changes, and the record clear before inserts and inserts before updates.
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
                    /// Warp-state change: reads a warp sequence, its new state and an effect flag,
                    /// and applies them only to warps known for the current map.
                    /// </summary>
                    internal class SN_ChangeWarpState : IPacket
                    {
                        public SN_ChangeWarpState()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_ChangeWarpState; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            int sequence;
                            ret = reader.Read(out sequence);

                            bool state;
                            ret = reader.Read(out state);

                            bool effect;
                            ret = reader.Read(out effect);

                            Trace.Assert(ret == assert);

                            // 현재 지역인지 체크.
                            NFeature.NProperty.World property = Logic.Static.Entity.User.Property.World;
                            // WarpTree holds only the sequences sent by the latest SN_MapInfo. A
                            // sequence not in it belongs to another map, so the notice is dropped
                            // with no event.
                            bool result = property.WarpTree.ContainsKey(sequence);
                            if (false == result) return;

                            // The indexer overwrites the existing entry. ChangeWarpState is set to
                            // true to mark that a warp changed after the map info arrived.
                            property.WarpTree[sequence] = state;
                            property.ChangeWarpState = true;

                            // effect is passed through unstored; only the state is kept in
                            // WarpTree.
                            Logic.NEvent.Static.GameElite.OnChangeWarpState(sequence, state, effect);
                        }
                    }

                    /// <summary>
                    /// Chat bubble: reads an id and a message and hands both to OnChatBubble.
                    /// </summary>
                    internal class SN_ChatBubble : IPacket
                    {
                        public SN_ChatBubble()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_ChatBubble; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            // 귀속의 index.
                            uint id;
                            ret = reader.Read(out id);

                            // 말풍선에 출력되는 메시지(250 byte).
                            string message;
                            ret = reader.Read(out message);

                            Trace.Assert(ret == assert);

                            Logic.NEvent.Static.GameElite.OnChatBubble(id, message);
                        }
                    }

                    /// <summary>
                    /// Elite clear result. Both ack outcomes begin with the same three uint fields
                    /// (clear id, gauge time, gold-drop indicator); only a successful ack is
                    /// followed by four int level and experience fields.
                    /// </summary>
                    internal class SN_Clear : IPacket
                    {
                        public SN_Clear()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_Clear; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                uint id;
                                uint time;
                                uint gold;
                                if (false == ack.Success)
                                {
                                    // Elite clear id.
                                    ret = reader.Read(out id);

                                    // Gauge clear time.
                                    ret = reader.Read(out time);

                                    // IsExistGoldDropItem
                                    ret = reader.Read(out gold);

                                    Trace.Assert(ret == assert);
                                    
                                    // On failure the level and experience arguments are filled
                                    // with 0 and the ack's Error is passed, so one OpenEliteClear
                                    // serves both outcomes.
                                    Logic.NEvent.Static.GameElite.OpenEliteClear(id, time, gold, 0, 0, 0, 0, 
                                                                           ack.Error);
                                    return;
                                }

                                // Elite clear id.
                                ret = reader.Read(out id);

                                // Gauge clear time.
                                ret = reader.Read(out time);

                                // IsExistGoldDropItem
                                ret = reader.Read(out gold);

                                // Success payload continues with before level, current level,
                                // before experience and current experience, in that order.
                                int before_level;
                                ret = reader.Read(out before_level);

                                int current_level;
                                ret = reader.Read(out current_level);

                                int before_exp;
                                ret = reader.Read(out before_exp);

                                int current_exp;
                                ret = reader.Read(out current_exp);

                                Trace.Assert(ret == assert);

                                // On success the error argument is 0.
                                Logic.NEvent.Static.GameElite.OpenEliteClear(id, time, gold, 
                                                                        before_level, current_level, before_exp, 
                                                                        current_exp, 0);
                            }
                        }
                    }

                    /// <summary>
                    /// Remaining-dummy notice: reads the remaining and total counts as uints and
                    /// forwards both.
                    /// </summary>
                    internal class SN_DeadDummyCountNotify : IPacket
                    {
                        public SN_DeadDummyCountNotify()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_DeadDummyCountNotify; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            uint left_count;
                            ret = reader.Read(out left_count);

                            uint total_count;
                            ret = reader.Read(out total_count);

                            Trace.Assert(ret == assert);

                            Logic.NEvent.Static.GameElite.OnDeadDummyCountNotify(left_count, total_count);
                        }
                    }

                    /// <summary>
                    /// Effect notice: a single byte is read and forwarded to OnEffect unchanged.
                    /// </summary>
                    internal class SN_Effect : IPacket
                    {
                        public SN_Effect()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_Effect; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            byte effect;
                            ret = reader.Read(out effect);

                            Trace.Assert(ret == assert);

                            Logic.NEvent.Static.GameElite.OnEffect(effect);
                        }
                    }

                    /// <summary>
                    /// Clears the user's elite time records. It must arrive before the
                    /// SN_InsertEliteTimeRecord notices that rebuild the tree.
                    /// </summary>
                    internal class SN_InitEliteTimeRecord : IPacket
                    {
                        public SN_InitEliteTimeRecord()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_InitEliteTimeRecord; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            NFeature.User user = Logic.Static.Entity.User;
                            user.Property.Elite.EliteDungeonTree.Clear();
                        }
                    }

                    /// <summary>
                    /// Adds one elite time record: index, end time and success flag are read into a
                    /// new EliteDungeon and stored under its index.
                    /// </summary>
                    internal class SN_InsertEliteTimeRecord : IPacket
                    {
                        public SN_InsertEliteTimeRecord()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_InsertEliteTimeRecord; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, result;
                            NFeature.NProperty.Elite.EliteDungeon elite_dungeon = new NFeature.NProperty.Elite.EliteDungeon();
                            result = reader.Read(out elite_dungeon.index);
                            result = reader.Read(out elite_dungeon.endDateTime);
                            result = reader.Read(out elite_dungeon.success);
                            Trace.Assert(assert == result);
                            NFeature.User user = Logic.Static.Entity.User;
                            // Add is used rather than the indexer, so this relies on
                            // SN_InitEliteTimeRecord having emptied the tree, which lets each
                            // index be inserted once.
                            user.Property.Elite.EliteDungeonTree.Add(elite_dungeon.index,elite_dungeon);                        
                        }
                    }

                    /// <summary>
                    /// Invitation from another player: reads sender id, name, job, level, power and
                    /// mission index, in the order shown, and raises OnInvited with all six.
                    /// </summary>
                    internal class SN_Invite : IPacket
                    {
                        public SN_Invite()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_Invite; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            // Sender character id.
                            ulong id;
                            ret = reader.Read(out id);
                            
                            // Sender character name.
                            string name;
                            ret = reader.Read(out name);

                            // Invite sender's job.
                            int job;
                            ret = reader.Read(out job);

                            // Invite sender's level.
                            uint level;
                            ret = reader.Read(out level);

                            //Invite sender's power.
                            uint power;
                            ret = reader.Read(out power);

                            // Set mission index.
                            ushort mission;
                            ret = reader.Read(out mission);

                            Trace.Assert(ret == assert);

                            Logic.NEvent.Static.GameElite.OnInvited(id, name, job, level, power, mission);
                        }
                    }

                    /// <summary>
                    /// Leave notice: reads a transition flag, a leave string, a waiting count and a
                    /// max count, and forwards all four.
                    /// </summary>
                    internal class SN_Leave : IPacket
                    {
                        public SN_Leave()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_Leave; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            bool transition;
                            ret = reader.Read(out transition);

                            string leave;
                            ret = reader.Read(out leave);

                            uint waiting_count;
                            ret = reader.Read(out waiting_count);

                            uint max_count;
                            ret = reader.Read(out max_count);

                            Trace.Assert(ret == assert);

                            Logic.NEvent.Static.GameElite.OnLeave(transition, leave, waiting_count, max_count);
                        }
                    }

                    /// <summary>
                    /// Map-info snapshot sent on entering an elite map. It sets revive counts and
                    /// expedition indices, then rebuilds WarpTree from a length-prefixed list of
                    /// (sequence, state) pairs.
                    /// </summary>
                    internal class SN_MapInfo : IPacket
                    {
                        public SN_MapInfo()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_MapInfo; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            // Current Elite Map index.
                            int index;
                            ret = reader.Read(out index);

                            // Player Cash Item Revive Count.
                            int cash_revive_count;
                            ret = reader.Read(out cash_revive_count);

                            // Player Free Revive Count.
                            int free_revive_count;
                            ret = reader.Read(out free_revive_count);

                            // Expedition PlayingExpeditionFlyIndex.
                            int playing_expedition_index;
                            ret = reader.Read(out playing_expedition_index);

                            // Expedition ModeIndex.
                            int expedition_mode_index;
                            ret = reader.Read(out expedition_mode_index);

                            // ChangeWarp State List Length.
                            uint Length;
                            // Length gives the number of warp pairs that follow the fixed header;
                            // all pairs must be read, so the loop bound comes from this field.
                            ret = reader.Read(out Length);

                            Trace.Assert(ret == assert);

                            // ChangeWarp State List Info.
                            int sequence;
                            bool state;

                            NFeature.User user = Logic.Static.Entity.User;

                            // Current Player Free Revive Count.
                            user.Property.Player.ReviveCount = free_revive_count;

                            // Current Player Cash Item Revive Count.
                            NTable.NFlyweight.NWorld.Elite.Flyweight elite = NTable.NFlyweight.NWorld.Elite.Static.Instance.Container.SearchIndex(index);
                            // InitCashReviveCount runs first from the table entry, and
                            // SetCashReviveCount then applies the server's current count;
                            // reversing them would let the table's starting value overwrite the
                            // server's.
                            Logic.Static.Entity.User.Property.Elite.InitCashReviveCount(elite);
                            Logic.Static.Entity.User.Property.Elite.SetCashReviveCount(cash_revive_count);

                            // Current Player Expedition PlayingExpeditionFlyIndex & ModeIndex.
                            Logic.Static.Entity.User.Expedition.PlayingExpeditionFlyIndex = playing_expedition_index;
                            Logic.Static.Entity.User.Expedition.ModeIndex = expedition_mode_index;

                            NFeature.NProperty.World property = Logic.Static.Entity.User.Property.World;
                            // WarpTree is cleared before refilling, so warps from the previous map
                            // do not survive and SN_ChangeWarpState will ignore their sequences.
                            property.WarpTree.Clear();
                            // Example: Length 2 reads two (int, bool) pairs and leaves WarpTree
                            // with two entries; Length 0 leaves it empty.
                            for(int i = 0; i < Length; ++i)
                            {
                                ret = reader.Read(out sequence);
                                ret = reader.Read(out state);

                                Trace.Assert(ret == assert);

                                property.WarpTree.Add(sequence, state);
                            }
                            Trace.Assert(ret == assert);

                            // Raised only after the revive counts, expedition indices and warp
                            // tree are all set, so handlers see the complete snapshot.
                            Logic.NEvent.Static.GameElite.OnEliteMapInfo();
                        }
                    }

                    /// <summary>
                    /// Notice message: reads one string and forwards it to OnNotify.
                    /// </summary>
                    internal class SN_Notify : IPacket
                    {
                        public SN_Notify()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_Notify; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            string message;
                            ret = reader.Read(out message);

                            Trace.Assert(ret == assert);

                            Logic.NEvent.Static.GameElite.OnNotify(message);
                        }
                    }

                    /// <summary>
                    /// Extra reward offer: reads an id and a count, then that many (item index,
                    /// stack count) pairs, and rebuilds the reward PairTree from them.
                    /// </summary>
                    internal class SN_OneMoreReward : IPacket
                    {
                        public SN_OneMoreReward()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_OneMoreReward; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            uint id;
                            ret = reader.Read(out id);
                            Trace.Assert(assert == ret);

                            uint reward_count;
                            ret = reader.Read(out reward_count);
                            Trace.Assert(assert == ret);

                            int itme_index;
                            int stack_count;
                            // Set reward data.
                            NFeature.User user = Logic.Static.Entity.User;
                            NFeature.NProperty.World property = user.Property.World;
                            NFeature.NProperty.World.Reward reward = Logic.Static.Entity.User.Property.World.reward;
                            // PairTree is cleared first and refilled under keys 0 to
                            // reward_count-1, the same position keys SN_Reward uses. A count of 0
                            // leaves it empty.
                            reward.PairTree.Clear();
                            for (int i = 0; i < reward_count; ++i)
                            {
                                ret = reader.Read(out itme_index);
                                ret = reader.Read(out stack_count);
                                Trace.Assert(assert == ret);

                                NFeature.NProperty.World.Reward.Pair pair = new NFeature.NProperty.World.Reward.Pair();
                                pair.itemIndex = itme_index;
                                pair.stackCount = stack_count;

                                reward.PairTree.Add(i, pair);
                            }
                            
                            // Only the id is passed; the handler reads the pairs from the user's
                            // reward property.
                            Logic.NEvent.Static.GameElite.OnOneMoreReward(id);
                        }
                    }

                    /// <summary>
                    /// Quick-enter broadcast: the extension minutes come before the notice text on
                    /// the wire.
                    /// </summary>
                    internal class SN_QuickEnter : IPacket
                    {
                        public SN_QuickEnter()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_QuickEnter; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            // 채팅으로 출력될 시간 연장 사용 알림
                            uint extend_time;
                            ret = reader.Read(out extend_time);

                            // Notice message.
                            string notice;
                            ret = reader.Read(out notice);

                            Trace.Assert(ret == assert);

                            // The notice is shown as an enter message before the extension is
                            // applied.
                            Logic.NEvent.Static.GameElite.OnEnterMsg(notice);

                            // 최초 입장 시간 연장
                            Logic.NEvent.Static.GameElite.OnTimeExtend(extend_time);
                        }
                    }

                    /// <summary>
                    /// Refusal notice: reads one string and forwards it to OnRefuse.
                    /// </summary>
                    internal class SN_Refuse : IPacket
                    {
                        public SN_Refuse()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_Refuse; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            // Refuse message.
                            string refuse;
                            ret = reader.Read(out refuse);

                            Trace.Assert(ret == assert);

                            Logic.NEvent.Static.GameElite.OnRefuse(refuse);
                        }
                    }

                    /// <summary>
                    /// Reward list for the cleared room: rebuilds PairTree and reports who has
                    /// picked which reward. For each reward it reads an item index, a stack count
                    /// and the number of characters who chose it, then that many character names.
                    /// </summary>
                    internal class SN_Reward : IPacket
                    {
                        public SN_Reward()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_Reward; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            uint reward_count;
                            ret = reader.Read(out reward_count);
                            Trace.Assert(assert == ret);

                            int itme_index;
                            int stack_count;
                            // Set reward data.
                            NFeature.User user = Logic.Static.Entity.User;
                            // The user's own name is read once, so each selector name can be
                            // compared with it to tell the user's own pick from another player's.
                            string charname = user.Property.Player.CharName;
                            NFeature.NProperty.World property = user.Property.World;
                            NFeature.NProperty.World.Reward reward = Logic.Static.Entity.User.Property.World.reward;
                            // The tree is cleared and refilled under keys 0 to reward_count-1,
                            // matching the i passed to the selection events.
                            reward.PairTree.Clear();
                            for (int i = 0; i < reward_count; ++i)
                            {                            
                                ret = reader.Read(out itme_index);
                                ret = reader.Read(out stack_count);
                                uint select_count;
                                ret = reader.Read(out select_count);
                                Trace.Assert(assert == ret);

                                NFeature.NProperty.World.Reward.Pair pair = new NFeature.NProperty.World.Reward.Pair();
                                pair.itemIndex = itme_index;
                                pair.stackCount = stack_count;

                                // Set selected index.
                                string name;
                                // Each name in a pair is kept in its charNameList whether or not
                                // it belongs to the user.
                                for (int j = 0; j < select_count; ++j)
                                {                                      
                                    ret = reader.Read(out name);
                                    Trace.Assert(assert == ret);
                                    pair.charNameList.Add(name);                                    
                                    if (charname == name)
                                    {
                                        // The user's own pick is recorded only while rewardSelect
                                        // is false (SA_SelectReward sets it false). Then
                                        // selectIndex, item index and stack count are stored and
                                        // OnBasicSelected is raised with the position.
                                        if (false == property.rewardSelect)
                                        {
                                            user.Property.World.selectIndex = i;
                                            user.Property.World.rewardItemIndex = itme_index;
                                            user.Property.World.rewardItemStackCount = stack_count;
                                            Logic.NEvent.Static.GameElite.OnBasicSelected((uint)i);
                                        }
                                    }
                                    else
                                    {
                                        // Other names raise OnBasicOtherSelected with the same
                                        // position. Example: two rewards, reward 0 chosen by the
                                        // user and reward 1 by one other player, gives selectIndex
                                        // 0, OnBasicSelected(0) and OnBasicOtherSelected(1, that
                                        // name).
                                        Logic.NEvent.Static.GameElite.OnBasicOtherSelected((uint)i, name);
                                    }
                                }

                                reward.PairTree.Add(i, pair);
                            }

                            // Raised once after every pair has been read and stored.
                            Logic.NEvent.Static.GameElite.OnBasicReward();
                        }
                    }

                    /// <summary>
                    /// Room-change broadcast: reads a uint character index and calls the same
                    /// OnRoomChange as SA_RoomChange.
                    /// </summary>
                    internal class SN_RoomChange : IPacket
                    {
                        public SN_RoomChange()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_RoomChange; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            // Character index.
                            uint index;
                            ret = reader.Read(out index);

                            Trace.Assert(ret == assert);

                            Logic.NEvent.Static.GameElite.OnRoomChange(index);
                        }
                    }

                    /// <summary>
                    /// Another player's reward pick: reads the reward index and character name and
                    /// always raises OnBasicOtherSelected, without comparing the name with the
                    /// user's.
                    /// </summary>
                    internal class SN_SelectReward : IPacket
                    {
                        public SN_SelectReward()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_SelectReward; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            uint index;
                            ret = reader.Read(out index);

                            string charname;
                            ret = reader.Read(out charname);

                            Trace.Assert(ret == assert);

                            Logic.NEvent.Static.GameElite.OnBasicOtherSelected(index, charname);
                        }
                    }

                    /// <summary>
                    /// Time-extend broadcast: reads the extension minutes and raises the same
                    /// OnTimeExtend as SA_TimeExtend.
                    /// </summary>
                    internal class SN_TimeExtend : IPacket
                    {
                        public SN_TimeExtend()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_TimeExtend; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            uint extend_time;
                            ret = reader.Read(out extend_time);

                            Trace.Assert(ret == assert);

                            Logic.NEvent.Static.GameElite.OnTimeExtend(extend_time);
                        }
                    }

                    /// <summary>
                    /// Updates an existing elite time record: reads index, end time and success
                    /// flag, looks up the stored record for that index and copies the three values
                    /// onto it.
                    /// </summary>
                    internal class SN_UpdateEliteTimeRecord : IPacket
                    {
                        public SN_UpdateEliteTimeRecord()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_UpdateEliteTimeRecord; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, result;
                            NFeature.NProperty.Elite.EliteDungeon elite_dungeon = new NFeature.NProperty.Elite.EliteDungeon();
                            result = reader.Read(out elite_dungeon.index);
                            result = reader.Read(out elite_dungeon.endDateTime);
                            result = reader.Read(out elite_dungeon.success);
                            Trace.Assert(assert == result);
                            NFeature.User user = Logic.Static.Entity.User;
                            NFeature.NProperty.Elite.EliteDungeon loadElite;
                            // The lookup is asserted to succeed, so SN_InsertEliteTimeRecord must
                            // already have added this index since the last SN_InitEliteTimeRecord.
                            result = user.Property.Elite.EliteDungeonTree.TryGetValue(elite_dungeon.index, out loadElite);
                            Trace.Assert(assert == result);
                            loadElite.index = elite_dungeon.index;
                            loadElite.endDateTime = elite_dungeon.endDateTime;
                            loadElite.success = elite_dungeon.success;
                        }
                    }

                    /// <summary>
                    /// Zakum finish notice: no payload, only raises OnZakumFinish.
                    /// </summary>
                    internal class SN_ZakumFinish : IPacket
                    {
                        public SN_ZakumFinish()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_ZakumFinish; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            Logic.NEvent.Static.GameElite.OnZakumFinish();
                        }
                    }

                    /// <summary>
                    /// Zakum start notice: no payload, only raises OnZakumStart.
                    /// </summary>
                    internal class SN_ZakumStart : IPacket
                    {
                        public SN_ZakumStart()
                        {

                        }

                        public uint Code { get { return Logic.NProtocol.NCode.Game.Elite.SN_ZakumStart; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            Logic.NEvent.Static.GameElite.OnZakumStart();
                        }
                    }
                }
            }
        }
    }
}
