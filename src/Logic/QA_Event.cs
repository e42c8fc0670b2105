/*
 * Parses the server's replies for several event mini-games (a dice cycle, a play-time reward,
 * rock-paper-scissors and a MaeSaeng draw), plus one broadcast notice of a MaeSaeng lotto win.
 * Each class pairs a protocol code with an Execute method. Execute reads fixed fields from the
 * reader in server order, updates event state on Logic.Static.Entity.User and forwards the values
 * to a Logic.NEvent.Static handler. The Info replies compare a RewardFrame stamp with the cached
 * one and reload the reward table from the rest of the packet only when it changed. The reward and
 * run replies refuse to proceed when their frame differs from the cached one, so an Info reply
 * must already have synced the table.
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
                namespace NEvent
                {
                    /// <summary>
                    /// Dice-cycle reward reply: after a successful ack it reads the cycle count,
                    /// the dice number and a reward string and hands all three to
                    /// OnEventDiceCycleReward. On a failed ack nothing is raised and no field is
                    /// read.
                    /// </summary>
                    internal class QA_DiceCycleReward : IPacket
                    {
                        public QA_DiceCycleReward()
                        {

                        }

                        /// <summary>
                        /// Returns the protocol constant of the message Execute parses; every
                        /// handler below follows this pattern with its own constant from NCode.
                        /// </summary>
                        public uint Code { get { return NCode.Game.Event.QA_DiceCycleReward; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            // ret is overwritten by every Read, so the Trace.Assert further down
                            // sees only the outcome of the last read; assert is simply the
                            // expected value true.
                            bool assert = true, ret;
                            // The Ack is built from the reader before any payload field is read,
                            // and the using block disposes it on every exit, including the early
                            // return.
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                int cycle_count;
                                int diceNo;
                                string reward_root;
                                
                                // Order is fixed by the wire format: int cycle count, int dice
                                // number, then the reward string.
                                ret = reader.Read(out cycle_count);
                                ret = reader.Read(out diceNo);
                                ret = reader.Read(out reward_root);

                                Trace.Assert(ret == assert);

                                Logic.NEvent.Static.GameOperate.OnEventDiceCycleReward(cycle_count,diceNo, reward_root);
                            }
                        }
                    }

                    /// <summary>
                    /// Dice reward-info reply: refreshes the cached dice reward table when the
                    /// server's frame differs from the client's, then reports the cycle count and
                    /// whether a refresh happened.
                    /// </summary>
                    internal class QA_DiceRewardInfo : IPacket
                    {
                        public QA_DiceRewardInfo()
                        {

                        }

                        public uint Code { get { return NCode.Game.Event.QA_DiceRewardInfo; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                int cycle_count;
                                uint reward_frame;

                                ret = reader.Read(out cycle_count);
                                ret = reader.Read(out reward_frame);

                                Trace.Assert(ret == assert);

                                bool is_reward_info_update = false; 
                                // RewardFrame works as a version stamp for the cached table.
                                // Example: cached frame 5 and incoming 6 means the frame is
                                // stored, the rest of the packet is deserialized into
                                // EventDiceReward and the flag becomes true. Incoming 5 leaves the
                                // remainder of the packet unread and the flag false.
                                if (Logic.Static.Entity.User.EventDiceReward.RewardFrame != reward_frame)
                                {
                                    is_reward_info_update = true; 
                                    Logic.Static.Entity.User.EventDiceReward.RewardFrame = reward_frame;
                                    Logic.Static.Entity.User.EventDiceReward.Deserialize(reader);
                                }

                                // is_reward_info_update lets the handler tell a plain count update
                                // from one that also replaced the reward table.
                                Logic.NEvent.Static.GameOperate.OnEventDiceRewardInfo(cycle_count, is_reward_info_update);
                            }
                        }
                    }

                    /// <summary>
                    /// Dice-roll reply: reads cycle count, spin count, dice number and reward
                    /// string in that order; the four reads must all happen to reach reward_root at
                    /// the right offset.
                    /// </summary>
                    internal class QA_DiceRun : IPacket
                    {
                        public QA_DiceRun()
                        {

                        }

                        public uint Code { get { return NCode.Game.Event.QA_DiceRun; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                int cycle_count;
                                int dice_spin_count;
                                int dice_no;

                                string reward_root;

                                ret = reader.Read(out cycle_count);
                                ret = reader.Read(out dice_spin_count);
                                ret = reader.Read(out dice_no);
                                ret = reader.Read(out reward_root);

                                Trace.Assert(ret == assert);

                                // Cycle count, spin count and the reward string are forwarded
                                // together in one event.
                                Logic.NEvent.Static.GameOperate.OnEventDiceRun(cycle_count, dice_spin_count, reward_root);
                            }
                        }
                    }

                    /// <summary>
                    /// MaeSaeng open reply. Unlike most handlers here, a failed ack is not silent:
                    /// it raises OnMaeSaengOpenFail before returning.
                    /// </summary>
                    internal class QA_MaeSaengOpen : IPacket
                    {
                        public QA_MaeSaengOpen()
                        {

                        }

                        public uint Code { get { return NCode.Game.Event.QA_MaeSaengOpen; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success)
                                {
                                    Logic.NEvent.Static.GameEvent.OnMaeSaengOpenFail();

                                    return;
                                }

                                int reward_index;
                                bool is_get_reward;

                                // On success the payload is an int reward index followed by a bool
                                // saying whether a reward was granted.
                                ret = reader.Read(out reward_index);
                                ret = reader.Read(out is_get_reward);

                                Trace.Assert(ret == assert);

                                Logic.NEvent.Static.GameEvent.OnMaeSaengOpenSuccess(reward_index, is_get_reward);
                            }
                        }
                    }

                    /// <summary>
                    /// Play-time event info: same frame-stamp scheme as the dice reward info,
                    /// applied to PlayTimeEventReward, with a count forwarded instead of a cycle
                    /// count.
                    /// </summary>
                    internal class QA_PlayTimeEventInfo : IPacket
                    {
                        public QA_PlayTimeEventInfo()
                        {

                        }

                        public uint Code { get { return NCode.Game.Event.QA_PlayTimeEventInfo; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                int count;
                                uint reward_frame;

                                ret = reader.Read(out count);
                                ret = reader.Read(out reward_frame);

                                Trace.Assert(ret == assert);

                                bool is_reward_info_update = false;
                                // A changed frame stores the new stamp and deserializes the
                                // remaining bytes into the play-time reward table. An equal frame
                                // skips both, leaving the cached table as it was.
                                if (Logic.Static.Entity.User.PlayTimeEventReward.RewardFrame != reward_frame)
                                {
                                    is_reward_info_update = true;
                                    Logic.Static.Entity.User.PlayTimeEventReward.RewardFrame = reward_frame;
                                    Logic.Static.Entity.User.PlayTimeEventReward.Deserialize(reader);
                                }

                                Logic.NEvent.Static.GameOperate.OnEventPlayTimeInfo(count, is_reward_info_update);
                            }
                        }
                    }

                    /// <summary>
                    /// Play-time reward grant: reads count, reward index and the frame the server
                    /// used, and raises the reward event only if the client's table carries that
                    /// same frame.
                    /// </summary>
                    internal class QA_PlayTimeEventReward : IPacket
                    {
                        public QA_PlayTimeEventReward()
                        {

                        }

                        public uint Code { get { return NCode.Game.Event.QA_PlayTimeEventReward; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                int count;
                                int reward_index;
                                uint reward_frame;

                                ret = reader.Read(out count);
                                ret = reader.Read(out reward_index);
                                ret = reader.Read(out reward_frame);

                                Trace.Assert(ret == assert);

                                // A frame mismatch means the cached table differs from the one the
                                // server used for the reward index. The assert reports it and the
                                // method returns without raising OnEventPlayTimeGetReward, so the
                                // count and index are dropped.
                                if (Logic.Static.Entity.User.PlayTimeEventReward.RewardFrame != reward_frame)
                                {
                                    Trace.Assert(false);

                                    return;
                                }

                                Logic.NEvent.Static.GameOperate.OnEventPlayTimeGetReward(count, reward_index);
                            }
                        }
                    }

                    /// <summary>
                    /// Rock-paper-scissors info: sets the play and win indices from the win count,
                    /// refreshes the reward table on a frame change, then reports the game count.
                    /// </summary>
                    internal class QA_RockPaperScissorsInfo : IPacket
                    {
                        public QA_RockPaperScissorsInfo()
                        {

                        }

                        public uint Code { get { return NCode.Game.Event.QA_RockPaperScissorsInfo; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success) return;

                                int gameCount;
                                int winGameCount;
                                uint reward_frame;

                                ret = reader.Read(out gameCount);
                                ret = reader.Read(out winGameCount);
                                ret = reader.Read(out reward_frame);
                                Trace.Assert(ret == assert);

                                
                                // Both indices come from winGameCount. PlayGameIndex takes it as
                                // is and WinGameIndex one less: winGameCount 3 gives 3 and 2, and
                                // winGameCount 0 gives 0 and -1. They are set before the frame
                                // check, so they change whether or not the table is reloaded.
                                Logic.Static.Entity.User.EventRockPaperScissors.PlayGameIndex = winGameCount;
                                Logic.Static.Entity.User.EventRockPaperScissors.WinGameIndex = winGameCount - 1;
                                bool is_reward_info_update = false;
                                // Same frame-stamp refresh as the other Info replies, here on
                                // EventRockPaperScissors; the remaining bytes are read only when
                                // the frame differs.
                                if (Logic.Static.Entity.User.EventRockPaperScissors.RewardFrame != reward_frame)
                                {
                                    is_reward_info_update = true;
                                    Logic.Static.Entity.User.EventRockPaperScissors.RewardFrame = reward_frame;
                                    Logic.Static.Entity.User.EventRockPaperScissors.Deserialize(reader);
                                }

                                Logic.NEvent.Static.GameOperate.OnEventRockPaperScissorsInfo(gameCount, is_reward_info_update);
                            }
                        }
                    }

                    /// <summary>
                    /// Rock-paper-scissors round result: checks the reward frame, moves the win
                    /// index when the round was won, advances the play index and reports both
                    /// sides' counts and the outcome.
                    /// </summary>
                    internal class QA_RockPaperScissorsRun : IPacket
                    {
                        public QA_RockPaperScissorsRun()
                        {

                        }

                        public uint Code { get { return NCode.Game.Event.QA_RockPaperScissorsRun; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;
                            using (Code.Ack ack = new Code.Ack(reader))
                            {
                                if (false == ack.Success)
                                {
                                    // A failed ack resets the mini-game UI with ResetUI(true)
                                    // instead of returning silently, so the screen does not stay
                                    // mid-round.
                                    NGameProcess.NField.NFunction.EventRockPaperScissors.ResetUI(true);
                                    return;
                                }

                                int userGuGaCount;
                                int pcGuGaCount;
                                int guGaIndex;

                                uint reward_frame;
                                int win_state;
  
                                // Payload order: user count, PC count, next game index, reward
                                // frame, win state.
                                ret = reader.Read(out userGuGaCount);
                                ret = reader.Read(out pcGuGaCount);
                                ret = reader.Read(out guGaIndex);
                                ret = reader.Read(out reward_frame);
                                ret = reader.Read(out win_state);
                                Trace.Assert(ret == assert);

                                // The round is rejected when the cached reward table's frame
                                // differs from the server's. The early return leaves PlayGameIndex
                                // and WinGameIndex unchanged.
                                if (Logic.Static.Entity.User.EventRockPaperScissors.RewardFrame != reward_frame)
                                {
                                    Trace.Assert(false);
                                    return;
                                }

                                // This test must run before PlayGameIndex is overwritten, because
                                // the win index copies the index of the round just played.
                                // Example: PlayGameIndex 2, win_state 1, guGaIndex 3 gives
                                // WinGameIndex 2 and PlayGameIndex 3. With PlayGameIndex 0 or any
                                // win_state other than 1, WinGameIndex keeps its value.
                                if (Logic.Static.Entity.User.EventRockPaperScissors.PlayGameIndex >= 1 &&
                                        win_state == 1)
                                {
                                    //승리시에 WinGameIndex를 업데이트~
                                    Logic.Static.Entity.User.EventRockPaperScissors.WinGameIndex =
                                        Logic.Static.Entity.User.EventRockPaperScissors.PlayGameIndex;
                                }

                                // guGaIndex from the server becomes the index of the next round to
                                // play.
                                Logic.Static.Entity.User.EventRockPaperScissors.PlayGameIndex = guGaIndex;

                                Logic.NEvent.Static.GameOperate.OnEventRockPaperScissorsRun(userGuGaCount, pcGuGaCount, win_state);
                            }
                        }
                    }

                    /// <summary>
                    /// Broadcast of another user's lotto win. It has no Ack wrapper, so the first
                    /// read is the payload itself: a long user id, a character name and an item
                    /// index.
                    /// </summary>
                    internal class SN_MaeSaengLotto : IPacket
                    {
                        public SN_MaeSaengLotto()
                        {

                        }

                        public uint Code { get { return NCode.Game.Event.SN_MaeSaengLotto; } }

                        public void Execute(Swift.Infra.Network.Packet.Reader reader)
                        {
                            bool assert = true, ret;

                            long user_db;
                            string charname;
                            int loot_item;

                            ret = reader.Read(out user_db);
                            ret = reader.Read(out charname);
                            ret = reader.Read(out loot_item);

                            Trace.Assert(ret == assert);

                            // The item index is resolved through the item table's SearchIndex, so
                            // the notice handler receives the item's table entry rather than a raw
                            // number.
                            NTable.NFlyweight.NItem.Item.BinaryFlyweight item = NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(loot_item);
                            Trace.Assert(null != item);

                            Logic.NEvent.Static.GameEvent.OnMaeSaengLottoNotice(user_db, charname, item);
                        }
                    }
                }
            }
        }
    }
}
