// Stands in for the game server's event part (the event packets of Logic.NProtocol.NState.NRun.NOperate):
// the new user's attendance (its table of days, and on the first field entry of a day the next day
// taken: its money or items into the bag, a second entry that day takes none; the days sent as
// SN_AttendanceDayAfterDay reads them), the level rewards of the shipped LevelReward sheet (each
// taken once an account, at its level, its gold leaf to the character), and the coupon, whose serials the stand-in knows (each gives money and items of the shipped tables into
// the bag once an account); an unknown serial, one the account used already, or a bag without room is
// refused with its code. While the launching event is served (--contents LaunchingEvent), its tasks go
// to the client as the event duty table (QA_ReadEventDuty, reward type 7) with the account's counts
// (SN_UpdateEvent: days attended, the character's level) once the client has opened the field's world,
// and a finished task's Reward row pays its money once an account (QA_EventReward); with them go two
// tasks of the event popup's event duty tab (event tab, reward type 8), paid only to an account linked
// to an online account: the link (QA_Association) to an online account whose ID and password the
// stand-in's online center knows, once an account (a wrong password refused), or to an online ID chosen (QA_ChoiceOnlineID), and sent again at each field join.
// While the shipped EventWelcomeReward sheet's event is on, the account's welcome reward count goes to the
// client as its limiter (SN_UpdateAccountLimiter, welcomeReward: the next reward's offset) once the client
// has opened the field's world, and the reward of that offset is taken (QA_WelcomeReward) one a day, in
// order, into the bag; a second one the same day, another offset, or a bag without room is refused.
// While the shipped EventDice sheet's event is on, its rewards go to the client (QA_DiceRewardInfo: each
// board slot's and cycle's reward code and items, with the table's frame), and a roll (QA_DiceRun) moves the
// account's piece on by a die of 1 to 6 over the board's slots and puts the landing slot's reward into
// the bag, six rolls a day (one more, or one the bag has no room for, is refused); a cycle reward
// (QA_DiceCycleReward) is taken once the piece has gone round the board its count of times, once an
// account, its items into the bag and its taking told as the account's limiter (eventDiceCycleReward).
// While the shipped EventPlayTime sheet's event is on, the play time event's rewards go to the client that
// asks at its field entry after a reconnect or channel move (QA_PlayTimeEventInfo: each reward's minutes and
// the items of its EventReward row).
// While the shipped EventRockPaperScissors sheet's event is on, its rewards go to the client that asks at its
// field entry (QA_RockPaperScissorsInfo: each game's play count and the items of its EventReward row
// RockPaperScissors_<event>_<play count>, with the account's games won: none, as the stand-in plays none).
// It runs no month, comeback or new semester attendance: their tables go to the client with no rows.
using System;
using System.Collections.Generic;
using System.Linq;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Operate;
using AttachType = Logic.NFeature.NProperty.Mail.AttachType;

namespace GameServer.Parts
{
    public class Event : IPart
    {
        /// <summary>
        /// Refusals of a coupon, shown by the client as the language row of the code.
        /// </summary>
        public const uint ErrorCouponUnknown = 0x10036001u;
        public const uint ErrorCouponUsed = 0x10036002u;
        public const uint ErrorCouponBagFull = 0x10036003u;
        public const uint ErrorLevelRewardTaken = 0x10036011u;
        public const uint ErrorLevelRewardLevel = 0x10036012u;

        /// <summary>
        /// The known serials: money, item row and count.
        /// </summary>
        private static readonly Dictionary<string, int[]> couponTree = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "WELCOME2024", new int[] { 1000, 23111, 5 } },
        };

        /// <summary>
        /// The new user's attendance table (index in the event range): each day's attach type
        /// (AttachType: money or item), key and value.
        /// </summary>
        public const uint AttendanceIndex = 24600u;
        private static readonly int[][] attendanceDays = new int[][]
        {
            new int[] { AttachType.Item, 23112, 2 },
            new int[] { AttachType.BagMoney, 0, 100 },
            new int[] { AttachType.Item, 23111, 3 },
            new int[] { AttachType.BagMoney, 0, 200 },
            new int[] { AttachType.Item, 23120, 5 },
            new int[] { AttachType.Item, 23111, 5 },
            new int[] { AttachType.BagMoney, 0, 500 },
        };

        /// <summary>
        /// The table's version, its days written out, so that a client keeping an older one reads it anew.
        /// </summary>
        private static readonly string attendanceVersion = string.Join(".", attendanceDays.Select(day => string.Join(",", day)));

        /// <summary>
        /// An account's attendance: when it started, the days taken and the date of the last.
        /// </summary>
        private class Attendance
        {
            public DateTime Start;
            public List<int> Days = new List<int>();
            public DateTime Last;
        }

        /// <summary>
        /// The launching event's tasks: index, what is counted (days attended or level), the count
        /// that finishes it, its Reward row, its reward type and whether the event tab shows it;
        /// the launching event popup lists those of reward type 7, the event popup's event duty tab
        /// those of the event tab (whose rewards the client asks only of an account linked online).
        /// </summary>
        private const int LaunchingAttend = 0;
        private const int LaunchingLevel = 1;
        private const int LaunchingType = 7;
        private const int OnlineType = 8;
        private const int OnlineIcon = 32100;
        private static readonly int[][] launchingTasks = new int[][]
        {
            new int[] { 31001, LaunchingAttend, 1, 31000, LaunchingType, 0 },
            new int[] { 31002, LaunchingLevel, 1, 31001, LaunchingType, 0 },
            new int[] { 31003, LaunchingAttend, 3, 31002, LaunchingType, 0 },
            new int[] { 32100, LaunchingLevel, 1, 32100, OnlineType, 1 },
            new int[] { 32101, LaunchingAttend, 5, 32101, OnlineType, 1 },
        };
        private static readonly DateTime launchingStart = DateTime.Now.Date;
        private Dictionary<int, long> launchingMoneyTree = new Dictionary<int, long>();
        private Dictionary<string, HashSet<int>> launchingTakenTree = new Dictionary<string, HashSet<int>>();
        private HashSet<Session> launchingSet = new HashSet<Session>();

        private Server server;
        private Dictionary<string, Attendance> attendanceTree = new Dictionary<string, Attendance>();
        /// <summary>
        /// The sessions that joined the field and whose client has not yet opened its world
        /// (CN_Sync), before which the client's field takes no item transaction.
        /// </summary>
        private HashSet<Session> joiningSet = new HashSet<Session>();
        /// <summary>
        /// The level reward rows by index: level and gold leaf; the rewards each account has taken,
        /// and each character's gold leaf.
        /// </summary>
        private Dictionary<int, int[]> levelRewardTree = new Dictionary<int, int[]>();
        private Dictionary<string, List<int>> levelRewardTakenTree = new Dictionary<string, List<int>>();
        public Dictionary<long, long> GoldLeafTree = new Dictionary<long, long>();
        /// <summary>
        /// The serials each account (by login ID) has used.
        /// </summary>
        private Dictionary<string, HashSet<string>> usedTree = new Dictionary<string, HashSet<string>>();

        /// <summary>
        /// The welcome reward: the event of the EventWelcomeReward sheet (index, start, end); what each
        /// of its rewards gives is the EventReward row WelcomeReward_<event>_<offset>.
        /// </summary>
        public const uint ErrorWelcomeRewardToday = 0x10036021u;
        public const uint ErrorWelcomeRewardBagFull = 0x10036022u;
        private List<Tuple<int, DateTime, DateTime>> welcomeEvents = new List<Tuple<int, DateTime, DateTime>>();
        private Dictionary<string, List<DateTime>> welcomeTakenTree = new Dictionary<string, List<DateTime>>();
        private HashSet<Session> welcomeSet = new HashSet<Session>();

        /// <summary>
        /// The dice event: the EventDice sheet's event (index, start, end, board slots, cycle counts),
        /// what each board slot and finished cycle gives (the EventReward rows DiceBoard_<event>_<slot> and
        /// DiceCycle_<event>_<count>), the rolls
        /// a day, and each account's piece: its slot, the times of its rolls, its rounds of the board and
        /// the cycle rewards it took.
        /// </summary>
        public const uint ErrorDiceNoRun = 0x10036031u;
        public const uint ErrorDiceBagFull = 0x10036032u;
        public const uint DiceRewardFrame = 1u;
        public const int DiceRunsADay = 6;
        public const uint ErrorDiceCycle = 0x10036033u;
        private class Dice
        {
            public int Index;
            public DateTime Start;
            public DateTime End;
            public List<int> Slots = new List<int>();
            public List<int> Cycles = new List<int>();
        }
        private class DicePiece
        {
            public int Slot;
            public int Cycles;
            public HashSet<int> CycleRewards = new HashSet<int>();
            public List<DateTime> Runs = new List<DateTime>();
        }
        private Dictionary<int, Dice> diceTree = new Dictionary<int, Dice>();
        private Dictionary<string, DicePiece> dicePieceTree = new Dictionary<string, DicePiece>();
        private Random diceRandom = new Random();

        /// <summary>
        /// The play time event: the EventPlayTime sheet's event (index, start, end) and its rewards
        /// (minutes played and the EventReward row, the server's own sheet, of its items); the
        /// rock-paper-scissors event's alike (its games' play counts and their EventReward rows).
        /// </summary>
        public const uint PlayTimeRewardFrame = 1u;
        private class RewardEvent
        {
            public int Index;
            public DateTime Start;
            public DateTime End;
            public SortedDictionary<int, string> Rewards = new SortedDictionary<int, string>();
        }
        private Dictionary<int, RewardEvent> playTimeTree = new Dictionary<int, RewardEvent>();
        /// <summary>
        /// The rock-paper-scissors event: the EventRockPaperScissors sheet's event (index, start, end)
        /// and its games' play counts.
        /// </summary>
        public const uint RockPaperScissorsRewardFrame = 1u;
        private Dictionary<int, RewardEvent> rockPaperScissorsTree = new Dictionary<int, RewardEvent>();

        public void Register(Server server)
        {
            this.server = server;
            foreach (Dictionary<string, string> row in Sheet.Read("EventPlayTime"))
            {
                RewardEvent playTime;
                int index = int.Parse(row["Index"]);
                if (false == playTimeTree.TryGetValue(index, out playTime))
                {
                    playTime = new RewardEvent { Index = index };
                    playTimeTree[index] = playTime;
                }
                if (string.Empty != row["Schedule.StartTime"])
                {
                    playTime.Start = DateTime.Parse(row["Schedule.StartTime"]);
                    playTime.End = DateTime.Parse(row["Schedule.EndTime"]);
                }
                if (string.Empty != row["Reward.Minutes"])
                {
                    playTime.Rewards[int.Parse(row["Reward.Minutes"])] = row["Reward.EventReward"];
                }
            }
            server.Game(Logic.NProtocol.NCode.Game.Event.QA_PlayTimeEventInfo, QA_PlayTimeEventInfo);
            foreach (Dictionary<string, string> row in Sheet.Read("EventRockPaperScissors"))
            {
                RewardEvent game;
                int index = int.Parse(row["Index"]);
                if (false == rockPaperScissorsTree.TryGetValue(index, out game))
                {
                    game = new RewardEvent { Index = index };
                    rockPaperScissorsTree[index] = game;
                }
                if (string.Empty != row["Schedule.StartTime"])
                {
                    game.Start = DateTime.Parse(row["Schedule.StartTime"]);
                    game.End = DateTime.Parse(row["Schedule.EndTime"]);
                }
                if (string.Empty != row["PlayGame.PlayCount"])
                {
                    game.Rewards[int.Parse(row["PlayGame.PlayCount"])] = string.Format("RockPaperScissors_{0}_{1}", index, row["PlayGame.PlayCount"]);
                }
            }
            server.Game(Logic.NProtocol.NCode.Game.Event.QA_RockPaperScissorsInfo, QA_RockPaperScissorsInfo);
            foreach (Dictionary<string, string> row in Sheet.Read("EventDice"))
            {
                Dice dice;
                int index = int.Parse(row["Index"]);
                if (false == diceTree.TryGetValue(index, out dice))
                {
                    dice = new Dice { Index = index };
                    diceTree[index] = dice;
                }
                if (string.Empty != row["Schedule.StartTime"])
                {
                    dice.Start = DateTime.Parse(row["Schedule.StartTime"]);
                    dice.End = DateTime.Parse(row["Schedule.EndTime"]);
                }
                if (string.Empty != row["Board.Slot"])
                {
                    dice.Slots.Add(int.Parse(row["Board.Slot"]));
                }
                if (string.Empty != row["CycleReward.Count"])
                {
                    dice.Cycles.Add(int.Parse(row["CycleReward.Count"]));
                }
            }
            server.Game(Logic.NProtocol.NCode.Game.Event.QA_DiceRewardInfo, QA_DiceRewardInfo);
            server.Game(Logic.NProtocol.NCode.Game.Event.QA_DiceRun, QA_DiceRun);
            server.Game(Logic.NProtocol.NCode.Game.Event.QA_DiceCycleReward, QA_DiceCycleReward);
            foreach (Dictionary<string, string> row in Sheet.Read("EventWelcomeReward"))
            {
                welcomeEvents.Add(Tuple.Create(int.Parse(row["Index"]), DateTime.Parse(row["StartTime"]), DateTime.Parse(row["EndTime"])));
            }
            server.OnJoinField(session => welcomeSet.Add(session));
            server.OnAfter((session, code) => Logic.NProtocol.NCode.Game.World.CN_Sync == code && welcomeSet.Remove(session) ? welcomeLimiter(session) : null);
            server.Game(Code.QA_WelcomeReward, QA_WelcomeReward);
            server.Game(Code.QA_Coupon, QA_Coupon);
            server.Game(Code.QA_ReadAttendanceDayAfterDay, QA_ReadAttendanceDayAfterDay);
            server.OnJoinField(session => joiningSet.Add(session));
            server.OnAfter((session, code) => Logic.NProtocol.NCode.Game.World.CN_Sync == code && joiningSet.Remove(session) ? attend(session) : null);
            foreach (Dictionary<string, string> row in Sheet.Read("LevelReward"))
            {
                levelRewardTree[int.Parse(row["Index"])] = new int[] { int.Parse(row["Level"]), int.Parse(row["GoldLeaf"]) };
            }
            server.Game(Code.QA_ReadLevelReward, QA_ReadLevelReward);
            server.Game(Code.QA_LevelReward, QA_LevelReward);
            foreach (Dictionary<string, string> row in Sheet.Read("Reward"))
            {
                launchingMoneyTree[int.Parse(row["Index"])] = long.Parse(row["Reward.Money"]);
            }
            server.OnJoinField(session => launchingSet.Add(session));
            server.OnAfter((session, code) => Logic.NProtocol.NCode.Game.World.CN_Sync == code && launchingSet.Remove(session) ? launching(session) : null);
            server.Game(Logic.NProtocol.NCode.Game.Duty.QA_EventReward, QA_EventReward);
            server.Game(Code.QA_Association, QA_Association);
            server.Game(Code.QA_ChoiceOnlineID, QA_ChoiceOnlineID);
            server.Game(Code.QA_ReadAttendanceMonth, QA_ReadAttendanceMonth);
            server.Game(Code.QA_ReadAttendanceComebackUser, QA_ReadAttendanceComebackUser);
            server.Game(Code.QA_ReadComebackUser, QA_ReadComebackUser);
            server.Game(Code.QA_ReadAttendanceNewSemester, QA_ReadAttendanceNewSemester);
        }

        /// <summary>
        /// The play time event's rewards, unless the client holds the table's frame already: the
        /// event's index and the frame, then each reward's minutes and the items of its EventReward row.
        /// </summary>
        private string QA_PlayTimeEventInfo(Session session, Reader reader)
        {
            int index;
            uint frame;
            reader.Read(out index);
            reader.Read(out frame);
            RewardEvent playTime;
            if (false == playTimeTree.TryGetValue(index, out playTime) || DateTime.Now < playTime.Start || playTime.End < DateTime.Now)
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Event.QA_PlayTimeEventInfo, World.ErrorUnknown, "no play time event " + index);
            }
            Writer writer = Session.Ack(Logic.NProtocol.NCode.Game.Event.QA_PlayTimeEventInfo);
            writer.Write(index);
            writer.Write(PlayTimeRewardFrame);
            string rewards = PlayTimeRewardFrame == frame ? "rewards kept" : writeEventRewards(writer, playTime, "min");
            session.Send(writer);
            return string.Format("{0} reads play time event {1}, frame {2} (client had {3}): {4}", session.Character.Name, index, PlayTimeRewardFrame, frame, rewards);
        }

        /// <summary>
        /// The rock-paper-scissors event's rewards: the event's index, the account's games won (none:
        /// the stand-in plays no game), the frame, then unless the client holds the frame already each
        /// game's play count and the items of its EventReward row.
        /// </summary>
        private string QA_RockPaperScissorsInfo(Session session, Reader reader)
        {
            int index;
            uint frame;
            reader.Read(out index);
            reader.Read(out frame);
            RewardEvent game;
            if (false == rockPaperScissorsTree.TryGetValue(index, out game) || DateTime.Now < game.Start || game.End < DateTime.Now)
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Event.QA_RockPaperScissorsInfo, World.ErrorUnknown, "no rock-paper-scissors event " + index);
            }
            Writer writer = Session.Ack(Logic.NProtocol.NCode.Game.Event.QA_RockPaperScissorsInfo);
            writer.Write(index);
            writer.Write(0);
            writer.Write(RockPaperScissorsRewardFrame);
            string rewards = RockPaperScissorsRewardFrame == frame ? "rewards kept" : writeEventRewards(writer, game, "game");
            session.Send(writer);
            return string.Format("{0} reads rock-paper-scissors event {1}, frame {2} (client had {3}): {4}", session.Character.Name, index, RockPaperScissorsRewardFrame, frame, rewards);
        }

        /// <summary>
        /// An event's rewards by their key (minutes, play count): the count, then each key, one stock
        /// and the item and count of its EventReward row.
        /// </summary>
        private static string writeEventRewards(Writer writer, RewardEvent playTime, string unit)
        {
            List<string> rewards = new List<string>();
            writer.Write(playTime.Rewards.Count);
            foreach (KeyValuePair<int, string> reward in playTime.Rewards)
            {
                Dictionary<string, string> row = Operate.EventRewards.First(r => r["Code"] == reward.Value);
                writer.Write(reward.Key);
                writer.Write(1);
                writer.Write(int.Parse(row["Item"]));
                writer.Write(int.Parse(row["Count"]));
                rewards.Add(string.Format("{0} {1} item {2} x{3}", reward.Key, unit, row["Item"], row["Count"]));
            }
            return string.Join(", ", rewards);
        }

        private Dice diceEvent(int index)
        {
            Dice dice;
            return diceTree.TryGetValue(index, out dice) && dice.Start <= DateTime.Now && DateTime.Now <= dice.End ? dice : null;
        }

        private static string diceBoardCode(Dice dice, int slot)
        {
            return string.Format("DiceBoard_{0}_{1}", dice.Index, slot);
        }

        /// <summary>
        /// The item and count of the EventReward row (the server's own sheet) of the code.
        /// </summary>
        private static int[] eventReward(string code)
        {
            Dictionary<string, string> row = Operate.EventRewards.First(r => r["Code"] == code);
            return new int[] { int.Parse(row["Item"]), int.Parse(row["Count"]) };
        }

        private static string diceCycleCode(Dice dice, int cycle)
        {
            return string.Format("DiceCycle_{0}_{1}", dice.Index, cycle);
        }

        private static string welcomeRewardCode(int index, int offset)
        {
            return string.Format("WelcomeReward_{0}_{1}", index, offset);
        }

        private static void writeDiceItem(Writer writer, string code)
        {
            int[] item = eventReward(code);
            writer.Write(code);
            writer.Write(1);
            writer.Write(item[0]);
            writer.Write(item[1]);
        }

        /// <summary>
        /// The dice event's rewards, unless the client holds the table's frame already: the event's
        /// index and the frame, then each board slot (its number, reward code, items) and each cycle
        /// (the cycles it takes, reward code, items).
        /// </summary>
        private string QA_DiceRewardInfo(Session session, Reader reader)
        {
            int index;
            uint frame;
            reader.Read(out index);
            reader.Read(out frame);
            Dice dice = diceEvent(index);
            if (null == dice)
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Event.QA_DiceRewardInfo, World.ErrorUnknown, "no dice event " + index);
            }
            Writer writer = Session.Ack(Logic.NProtocol.NCode.Game.Event.QA_DiceRewardInfo);
            writer.Write(index);
            writer.Write(DiceRewardFrame);
            if (DiceRewardFrame != frame)
            {
                writer.Write(dice.Slots.Count);
                foreach (int slot in dice.Slots)
                {
                    writer.Write(slot);
                    writeDiceItem(writer, diceBoardCode(dice, slot));
                }
                writer.Write(dice.Cycles.Count);
                foreach (int cycle in dice.Cycles)
                {
                    writer.Write(cycle);
                    writeDiceItem(writer, diceCycleCode(dice, cycle));
                }
            }
            session.Send(writer);
            return string.Format("dice event {0}: {1} board slots, {2} cycle rewards, frame {3} (client had {4})", index, dice.Slots.Count, dice.Cycles.Count, DiceRewardFrame, frame);
        }

        /// <summary>
        /// Rolls the die for the account's piece, two rolls a day: the piece moves on by it over the
        /// board, the landing slot's reward goes into the bag, then the answer: the event's index,
        /// the die, the slot and its reward code.
        /// </summary>
        private string QA_DiceRun(Session session, Reader reader)
        {
            int index;
            reader.Read(out index);
            Character character = session.Character;
            Dice dice = diceEvent(index);
            if (null == character || null == dice || 0 == dice.Slots.Count)
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Event.QA_DiceRun, World.ErrorUnknown, "no dice event " + index);
            }
            DicePiece piece = dicePiece(session);
            int today = piece.Runs.Count(run => run.Date == DateTime.Now.Date);
            if (DiceRunsADay <= today)
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Event.QA_DiceRun, ErrorDiceNoRun, string.Format("{0} rolled {1} times today already", character.Name, today));
            }
            int die = diceRandom.Next(1, 7);
            int[] reward = eventReward(diceBoardCode(dice, dice.Slots[(piece.Slot + die) % dice.Slots.Count]));
            if (false == Items.Fits(character, (ushort)reward[0], reward[1]))
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Event.QA_DiceRun, ErrorDiceBagFull, string.Format("{0}'s bag has no room for the dice's reward", character.Name));
            }
            piece.Runs.Add(DateTime.Now);
            piece.Cycles += (piece.Slot + die) / dice.Slots.Count;
            piece.Slot = (piece.Slot + die) % dice.Slots.Count;
            int slot = dice.Slots[piece.Slot];
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Put(server.World, character, (ushort)reward[0], reward[1], transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Logic.NProtocol.NCode.Game.Event.QA_DiceRun);
            writer.Write(index);
            writer.Write(die);
            writer.Write(slot);
            writer.Write(diceBoardCode(dice, slot));
            session.Send(writer);
            return string.Format("{0} rolls {1} on dice event {2}: slot {3}, item {4} x{5}, roll {6} of {7} today", character.Name, die, index, slot, reward[0], reward[1], today + 1, DiceRunsADay);
        }

        private DicePiece dicePiece(Session session)
        {
            DicePiece piece;
            if (false == dicePieceTree.TryGetValue(session.Account.ID, out piece))
            {
                piece = new DicePiece();
                dicePieceTree[session.Account.ID] = piece;
            }
            return piece;
        }

        /// <summary>
        /// Takes the cycle reward of the number (its place among the sheet's cycle rewards) once the
        /// piece has gone round the board its count of times, once an account: its items into the bag,
        /// its taking as the account's limiter (the event, the reward's number, taken once), then the
        /// answer: the event's index, the reward's number and its code.
        /// </summary>
        private string QA_DiceCycleReward(Session session, Reader reader)
        {
            int index;
            int number;
            reader.Read(out index);
            reader.Read(out number);
            Character character = session.Character;
            Dice dice = diceEvent(index);
            if (null == character || null == dice || number < 0 || number >= dice.Cycles.Count)
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Event.QA_DiceCycleReward, World.ErrorUnknown, string.Format("no cycle reward {0} of dice event {1}", number, index));
            }
            DicePiece piece = dicePiece(session);
            if (piece.CycleRewards.Contains(number) || piece.Cycles < dice.Cycles[number])
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Event.QA_DiceCycleReward, ErrorDiceCycle, string.Format("{0} has gone round {1} of {2} time(s) for cycle reward {3}{4}", character.Name, piece.Cycles, dice.Cycles[number], number, piece.CycleRewards.Contains(number) ? ", taken already" : string.Empty));
            }
            int[] reward = eventReward(diceCycleCode(dice, dice.Cycles[number]));
            if (false == Items.Fits(character, (ushort)reward[0], reward[1]))
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Event.QA_DiceCycleReward, ErrorDiceBagFull, string.Format("{0}'s bag has no room for the dice's reward", character.Name));
            }
            piece.CycleRewards.Add(number);
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Put(server.World, character, (ushort)reward[0], reward[1], transaction);
            transaction.Send(session);
            Writer limiter = new Writer(Logic.NProtocol.NCode.Game.User.SN_UpdateAccountLimiter);
            limiter.Write((long)index);
            limiter.Write((int)Logic.NFeature.NProperty.AccountLimiter.EType.eventDiceCycleReward);
            limiter.Write(index);
            limiter.Write((long)number);
            limiter.Write(1);
            limiter.Write(DateTime.Now);
            session.Send(limiter);
            Writer writer = Session.Ack(Logic.NProtocol.NCode.Game.Event.QA_DiceCycleReward);
            writer.Write(index);
            writer.Write(number);
            writer.Write(diceCycleCode(dice, dice.Cycles[number]));
            session.Send(writer);
            return string.Format("{0} takes cycle reward {1} of dice event {2} after {3} round(s): item {4} x{5}", character.Name, number, index, piece.Cycles, reward[0], reward[1]);
        }

        private Tuple<int, DateTime, DateTime> welcomeEvent()
        {
            return welcomeEvents.FirstOrDefault(e => e.Item2 <= DateTime.Now && DateTime.Now <= e.Item3);
        }

        /// <summary>
        /// The welcome reward event's rewards: its EventReward rows, by offset.
        /// </summary>
        private static int welcomeRewardCount(int index)
        {
            int count = 0;
            while (Operate.EventRewards.Exists(r => r["Code"] == welcomeRewardCode(index, count)))
            {
                count++;
            }
            return count;
        }

        private List<DateTime> welcomeTaken(Session session)
        {
            List<DateTime> taken;
            if (false == welcomeTakenTree.TryGetValue(session.Account.ID, out taken))
            {
                taken = new List<DateTime>();
                welcomeTakenTree[session.Account.ID] = taken;
            }
            return taken;
        }

        /// <summary>
        /// While a welcome reward event is on: the account's limiter of it as SN_UpdateAccountLimiter
        /// reads it (limiter number, type, event index, key, the next reward's offset, the last take).
        /// </summary>
        private string welcomeLimiter(Session session)
        {
            Tuple<int, DateTime, DateTime> welcome = welcomeEvent();
            if (null == welcome)
            {
                return null;
            }
            List<DateTime> taken = welcomeTaken(session);
            Writer writer = new Writer(Logic.NProtocol.NCode.Game.User.SN_UpdateAccountLimiter);
            writer.Write((long)welcome.Item1);
            writer.Write((int)Logic.NFeature.NProperty.AccountLimiter.EType.welcomeReward);
            writer.Write(welcome.Item1);
            writer.Write(0L);
            writer.Write(taken.Count);
            writer.Write(0 == taken.Count ? welcome.Item2 : taken[taken.Count - 1]);
            session.Send(writer);
            return string.Format("Welcome reward: {0} has taken {1} of {2} of event {3}", session.Character.Name, taken.Count, welcomeRewardCount(welcome.Item1), welcome.Item1);
        }

        /// <summary>
        /// Takes the welcome reward of the offset, the account's next one, once a day: its item into
        /// the bag, then the answer with the limiter (event index, rewards taken, time, key, number).
        /// </summary>
        private string QA_WelcomeReward(Session session, Reader reader)
        {
            int eventIndex;
            int offset;
            reader.Read(out eventIndex);
            reader.Read(out offset);
            Character character = session.Character;
            Tuple<int, DateTime, DateTime> welcome = welcomeEvent();
            if (null == character || null == welcome || welcome.Item1 != eventIndex)
            {
                return session.Refuse(Code.QA_WelcomeReward, World.ErrorUnknown, "no welcome reward event " + eventIndex);
            }
            List<DateTime> taken = welcomeTaken(session);
            if (offset != taken.Count || offset >= welcomeRewardCount(eventIndex))
            {
                return session.Refuse(Code.QA_WelcomeReward, World.ErrorUnknown, string.Format("welcome reward {0} is not the next, {1} taken", offset, taken.Count));
            }
            if (0 < taken.Count && taken[taken.Count - 1].Date == DateTime.Now.Date)
            {
                return session.Refuse(Code.QA_WelcomeReward, ErrorWelcomeRewardToday, string.Format("{0} took a welcome reward today already", character.Name));
            }
            int[] reward = eventReward(welcomeRewardCode(eventIndex, offset));
            if (false == Items.Fits(character, (ushort)reward[0], reward[1]))
            {
                return session.Refuse(Code.QA_WelcomeReward, ErrorWelcomeRewardBagFull, string.Format("{0}'s bag has no room for welcome reward {1}", character.Name, offset));
            }
            taken.Add(DateTime.Now);
            Items.Transaction transaction = new Items.Transaction(character);
            Items.Put(server.World, character, (ushort)reward[0], reward[1], transaction);
            transaction.Send(session);
            Writer writer = Session.Ack(Code.QA_WelcomeReward);
            writer.Write(eventIndex);
            writer.Write(taken.Count);
            writer.Write(taken[taken.Count - 1]);
            writer.Write(0L);
            writer.Write((long)eventIndex);
            session.Send(writer);
            return string.Format("{0} takes welcome reward {1} of event {2}: item {3} x{4}", character.Name, offset, eventIndex, reward[0], reward[1]);
        }

        private string QA_ReadAttendanceMonth(Session session, Reader reader)
        {
            return readNoEvent(session, reader, Code.QA_ReadAttendanceMonth);
        }

        private string QA_ReadAttendanceComebackUser(Session session, Reader reader)
        {
            return readNoEvent(session, reader, Code.QA_ReadAttendanceComebackUser);
        }

        private string QA_ReadComebackUser(Session session, Reader reader)
        {
            return readNoEvent(session, reader, Code.QA_ReadComebackUser);
        }

        private string QA_ReadAttendanceNewSemester(Session session, Reader reader)
        {
            return readNoEvent(session, reader, Code.QA_ReadAttendanceNewSemester);
        }

        /// <summary>
        /// The version of the tables of the events that the stand-in runs none of (month, comeback
        /// and new semester attendance, comeback user): no rows.
        /// </summary>
        public const string NoEventVersion = "none";

        /// <summary>
        /// Such a table, unless the client holds its version already: no rows.
        /// </summary>
        private string readNoEvent(Session session, Reader reader, uint code)
        {
            string version;
            reader.Read(out version);
            Writer writer = Session.Ack(code);
            if (NoEventVersion == version)
            {
                writer.Write(false);
                session.Send(writer);
                return "the client's table is current";
            }
            writer.Write(true);
            writer.Write(NoEventVersion);
            writer.Write(0u);
            session.Send(writer);
            return string.Format("no event, table version {0} (client had \"{1}\")", NoEventVersion, version);
        }

        private bool launchingServed()
        {
            return server.World.Contents.Contains((uint)Logic.NConfig.NContents.Container.EType.LaunchingEvent);
        }

        private HashSet<int> launchingTaken(Session session)
        {
            HashSet<int> taken;
            if (false == launchingTakenTree.TryGetValue(session.Account.ID, out taken))
            {
                taken = new HashSet<int>();
                launchingTakenTree[session.Account.ID] = taken;
            }
            return taken;
        }

        private int launchingCount(Session session, int[] task)
        {
            Attendance attendance;
            if (LaunchingLevel == task[1])
            {
                return session.Character.Level;
            }
            return attendanceTree.TryGetValue(session.Account.ID, out attendance) ? attendance.Days.Count : 0;
        }

        /// <summary>
        /// While the launching event is served: its tasks as the event duty table reads them, then
        /// the account's count of each and whether it was taken.
        /// </summary>
        private string launching(Session session)
        {
            if (false == launchingServed())
            {
                return null;
            }
            Writer writer = Session.Ack(Code.QA_ReadEventDuty);
            writer.Write(true);
            writer.Write("launching." + launchingStart.ToString("yyyyMMdd"));
            writer.Write((uint)launchingTasks.Length);
            for (int i = 0; i < launchingTasks.Length; ++i)
            {
                int[] task = launchingTasks[i];
                writer.Write(task[0]);
                writer.Write(false);                      // daily
                writer.Write(false);                      // weekly
                writer.Write(launchingStart);
                writer.Write(launchingStart.AddDays(30));
                writer.Write(task[1]);                    // target type
                writer.Write(0);                          // target index
                writer.Write(task[2]);
                writer.Write(launchingStart.AddDays(30));
                writer.Write(i + 1);                      // sort
                writer.Write(task[4]);                    // reward type
                writer.Write((long)task[3]);              // reward row
                writer.Write(0);
                writer.Write(1 == task[5] ? -1 : 0);      // tab order (the event tab's tasks are on no event serial tab)
                writer.Write(1 == task[5] ? OnlineIcon : 31000);  // icon (Client.EventDutyIcon)
                writer.Write(1 == task[5]);               // event tab
                writer.Write(string.Empty);
                writer.Write(1 == task[5] ? "EventDuty_" + task[0] + "_Name" : string.Empty);
                writer.Write(1 == task[5] ? "EventDuty_" + task[0] + "_Desc" : string.Empty);
            }
            session.Send(writer);
            List<string> counts = new List<string>();
            foreach (int[] task in launchingTasks)
            {
                Writer update = new Writer(Logic.NProtocol.NCode.Game.Duty.SN_UpdateEvent);
                update.Write(task[0]);
                update.Write(launchingCount(session, task));
                update.Write(launchingTaken(session).Contains(task[0]));
                session.Send(update);
                counts.Add(string.Format("{0} {1}/{2}", task[0], launchingCount(session, task), task[2]));
            }
            return string.Format("Launching event: {0} has {1}", session.Character.Name, string.Join(", ", counts));
        }

        /// <summary>
        /// A finished launching event task not yet taken by the account: its Reward row's money into
        /// the bag, then the answer with the task's index.
        /// </summary>
        private string QA_EventReward(Session session, Reader reader)
        {
            int index;
            reader.Read(out index);
            int[] task = launchingTasks.FirstOrDefault(t => t[0] == index);
            if (null == session.Character || null == task || false == launchingServed())
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Duty.QA_EventReward, World.ErrorUnknown, "no event task " + index);
            }
            if (launchingTaken(session).Contains(index))
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Duty.QA_EventReward, World.ErrorUnknown, "event task " + index + " taken already");
            }
            if (1 == task[5] && false == linkTree.ContainsKey(session.Account.ID))
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Duty.QA_EventReward, World.ErrorUnknown, "event task " + index + " of an account not linked online");
            }
            if (launchingCount(session, task) < task[2])
            {
                return session.Refuse(Logic.NProtocol.NCode.Game.Duty.QA_EventReward, World.ErrorUnknown, string.Format("event task {0} at {1}/{2}", index, launchingCount(session, task), task[2]));
            }
            launchingTaken(session).Add(index);
            Character character = session.Character;
            Items.Transaction transaction = new Items.Transaction(character);
            character.Money += launchingMoneyTree[task[3]];
            transaction.SetMoney(character.Money);
            transaction.Send(session);
            Writer writer = Session.Ack(Logic.NProtocol.NCode.Game.Duty.QA_EventReward);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} took {1} task {2}: {3} money, money {4}", character.Name, LaunchingType == task[4] ? "launching event" : "event", index, launchingMoneyTree[task[3]], character.Money);
        }

        /// <summary>
        /// The online accounts the stand-in's online center knows: ID and password.
        /// </summary>
        public const uint ErrorAssociationCheckIDPassword = 0x1003009Eu;
        public const uint ErrorAssociationAccountLinked = 0x10030102u;
        public const uint ErrorAssociationUnRegistered = 0x10030100u;
        private static readonly Dictionary<string, string> onlineAccountTree = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "online1", "pass1" },
            { "testuser01", "pass01" },
        };
        private Dictionary<string, Tuple<byte, string, DateTime>> linkTree = new Dictionary<string, Tuple<byte, string, DateTime>>();

        /// <summary>
        /// The account's links as the field join's account block carries them: count, then each
        /// one's type, online ID and time.
        /// </summary>
        public void WriteLinks(Writer writer, Account account)
        {
            Tuple<byte, string, DateTime> link;
            bool linked = linkTree.TryGetValue(account.ID, out link);
            writer.Write((byte)(linked ? 1 : 0));
            if (linked)
            {
                writer.Write(link.Item1);
                writer.Write(link.Item2);
                writer.Write(link.Item3);
            }
        }

        /// <summary>
        /// Links the account to an online account whose ID and password the online center
        /// knows, once an account: the answer with the link (type, the online ID, when).
        /// </summary>
        private string QA_Association(Session session, Reader reader)
        {
            int type;
            byte authType;
            string id;
            string pw;
            reader.Read(out type);
            reader.Read(out authType);
            reader.Read(out id);
            reader.Read(out pw);
            string known;
            if (false == onlineAccountTree.TryGetValue(id, out known) || known != pw)
            {
                return session.Refuse(Code.QA_Association, ErrorAssociationCheckIDPassword, "no online account " + id + " with that password");
            }
            if (linkTree.ContainsKey(session.Account.ID))
            {
                return session.Refuse(Code.QA_Association, ErrorAssociationAccountLinked, "account linked already");
            }
            linkTree[session.Account.ID] = Tuple.Create((byte)type, id, DateTime.Now);
            Writer writer = Session.Ack(Code.QA_Association);
            writer.Write(false);
            writer.Write(linkTree[session.Account.ID].Item1);
            writer.Write(id);
            writer.Write(linkTree[session.Account.ID].Item3);
            session.Send(writer);
            return string.Format("{0}'s account is linked to online account {1}", session.Character.Name, id);
        }

        /// <summary>
        /// Links the account to the online ID chosen (the choice of an online ID list), if the
        /// online center knows it, once an account: the link (type, the online ID, when).
        /// </summary>
        private string QA_ChoiceOnlineID(Session session, Reader reader)
        {
            string id;
            reader.Read(out id);
            if (false == onlineAccountTree.ContainsKey(id))
            {
                return session.Refuse(Code.QA_ChoiceOnlineID, ErrorAssociationUnRegistered, "no online account " + id);
            }
            if (linkTree.ContainsKey(session.Account.ID))
            {
                return session.Refuse(Code.QA_ChoiceOnlineID, ErrorAssociationAccountLinked, "account linked already");
            }
            linkTree[session.Account.ID] = Tuple.Create((byte)Logic.NFeature.NProperty.Association.Type.MapleOnline, id, DateTime.Now);
            Writer writer = Session.Ack(Code.QA_ChoiceOnlineID);
            writer.Write(linkTree[session.Account.ID].Item1);
            writer.Write(id);
            writer.Write(linkTree[session.Account.ID].Item3);
            session.Send(writer);
            return string.Format("{0}'s account is linked to the chosen online account {1}", session.Character.Name, id);
        }

        private List<int> levelRewardTaken(Session session)
        {
            List<int> taken;
            if (false == levelRewardTakenTree.TryGetValue(session.Account.ID, out taken))
            {
                taken = new List<int>();
                levelRewardTakenTree[session.Account.ID] = taken;
            }
            return taken;
        }

        /// <summary>
        /// The level rewards the account has taken.
        /// </summary>
        private string QA_ReadLevelReward(Session session, Reader reader)
        {
            List<int> taken = levelRewardTaken(session);
            Writer writer = Session.Ack(Code.QA_ReadLevelReward);
            writer.Write(taken.Count);
            foreach (int index in taken)
            {
                writer.Write(index);
            }
            session.Send(writer);
            return string.Format("{0} level rewards taken", taken.Count);
        }

        /// <summary>
        /// Takes a level reward at the character's level, once an account: its gold leaf to the
        /// character, then the answer with the reward's index.
        /// </summary>
        private string QA_LevelReward(Session session, Reader reader)
        {
            int index;
            reader.Read(out index);
            Character character = session.Character;
            int[] reward;
            if (null == character || false == levelRewardTree.TryGetValue(index, out reward))
            {
                return session.Refuse(Code.QA_LevelReward, World.ErrorUnknown, "no level reward " + index);
            }
            List<int> taken = levelRewardTaken(session);
            if (taken.Contains(index))
            {
                return session.Refuse(Code.QA_LevelReward, ErrorLevelRewardTaken, "level reward " + index + " taken already");
            }
            if (character.Level < reward[0])
            {
                return session.Refuse(Code.QA_LevelReward, ErrorLevelRewardLevel, string.Format("level {0} below {1} for level reward {2}", character.Level, reward[0], index));
            }
            taken.Add(index);
            long goldLeaf;
            GoldLeafTree.TryGetValue(character.No, out goldLeaf);
            goldLeaf += reward[1];
            GoldLeafTree[character.No] = goldLeaf;
            Writer adjust = new Writer(Logic.NProtocol.NCode.Game.Join.SN_AdjustGoldLeaf);
            adjust.Write(goldLeaf);
            session.Send(adjust);
            Writer writer = Session.Ack(Code.QA_LevelReward);
            writer.Write(index);
            session.Send(writer);
            return string.Format("{0} took level reward {1}: gold leaf {2}", character.Name, index, goldLeaf);
        }

        /// <summary>
        /// The attendance table, unless the client holds its version already.
        /// </summary>
        private string QA_ReadAttendanceDayAfterDay(Session session, Reader reader)
        {
            string version;
            reader.Read(out version);
            Writer writer = Session.Ack(Code.QA_ReadAttendanceDayAfterDay);
            if (attendanceVersion == version)
            {
                writer.Write(false);
                session.Send(writer);
                return "the client's table is current";
            }
            writer.Write(true);
            writer.Write(attendanceVersion);
            writer.Write(1u);
            writer.Write(AttendanceIndex);
            writer.Write(DateTime.Now.Date.AddDays(30));
            writer.Write((uint)attendanceDays.Length);
            for (int i = 0; i < attendanceDays.Length; ++i)
            {
                writer.Write(i + 1);
                writer.Write(attendanceDays[i][0]);
                writer.Write(attendanceDays[i][1]);
                writer.Write(attendanceDays[i][2]);
                writer.Write(6 == i + 1);     // hot day
                writer.Write(false);          // special day
            }
            session.Send(writer);
            return string.Format("table {0} of {1} days", AttendanceIndex, attendanceDays.Length);
        }

        /// <summary>
        /// On the first field entry of a day, once the client has opened the field's world, the
        /// next day of the table is taken (its reward into the bag when it fits); then the days
        /// taken, with a notice when one was taken now.
        /// </summary>
        private string attend(Session session)
        {
            Character character = session.Character;
            Attendance attendance;
            if (false == attendanceTree.TryGetValue(session.Account.ID, out attendance))
            {
                attendance = new Attendance();
                attendance.Start = DateTime.Now.Date;
                attendanceTree[session.Account.ID] = attendance;
            }
            string note;
            bool taken = false;
            if (attendance.Last == DateTime.Now.Date)
            {
                note = string.Format("{0} attended today already, day {1}", character.Name, attendance.Days.Count);
            }
            else if (attendance.Days.Count >= attendanceDays.Length)
            {
                note = string.Format("{0} attended every day", character.Name);
            }
            else
            {
                int[] day = attendanceDays[attendance.Days.Count];
                Items.Transaction transaction = new Items.Transaction(character);
                if (AttachType.Item == day[0] && false == Items.Fits(character, (ushort)day[1], day[2]))
                {
                    note = string.Format("{0}'s bag has no room for day {1}", character.Name, attendance.Days.Count + 1);
                }
                else
                {
                    if (AttachType.Item == day[0])
                    {
                        Items.Put(server.World, character, (ushort)day[1], day[2], transaction);
                    }
                    else
                    {
                        character.Money += day[2];
                        transaction.SetMoney(character.Money);
                    }
                    transaction.Send(session);
                    attendance.Days.Add(attendance.Days.Count + 1);
                    attendance.Last = DateTime.Now.Date;
                    taken = true;
                    note = string.Format("{0} attends day {1}: {2}", character.Name, attendance.Days.Count, AttachType.Item == day[0] ? string.Format("item {0} x{1}", day[1], day[2]) : "money " + character.Money);
                }
            }
            Writer writer = Session.Ack(Logic.NProtocol.NCode.Game.User.SN_AttendanceDayAfterDay);
            writer.Write((int)AttendanceIndex);
            writer.Write(attendance.Days.Count);
            writer.Write(attendance.Start);
            foreach (int index in attendance.Days)
            {
                writer.Write(index);
            }
            writer.Write(taken);
            if (taken)
            {
                writer.Write(DateTime.Now.Date.AddDays(1));
            }
            session.Send(writer);
            return "Attendance: " + note;
        }

        /// <summary>
        /// Reads the serial and the platform token; a known serial unused by the account gives its
        /// money and items in one item transaction, then the answer.
        /// </summary>
        private string QA_Coupon(Session session, Reader reader)
        {
            string serial;
            string token;
            reader.Read(out serial);
            reader.Read(out token);
            Character character = session.Character;
            if (null == character)
            {
                return session.Refuse(Code.QA_Coupon, World.ErrorUnknown, "no character in the field");
            }
            int[] reward;
            if (false == couponTree.TryGetValue(serial, out reward))
            {
                return session.Refuse(Code.QA_Coupon, ErrorCouponUnknown, "no coupon " + serial);
            }
            HashSet<string> used;
            if (false == usedTree.TryGetValue(session.Account.ID, out used))
            {
                used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                usedTree[session.Account.ID] = used;
            }
            if (used.Contains(serial))
            {
                return session.Refuse(Code.QA_Coupon, ErrorCouponUsed, "coupon " + serial + " used already");
            }
            if (false == Items.Fits(character, (ushort)reward[1], reward[2]))
            {
                return session.Refuse(Code.QA_Coupon, ErrorCouponBagFull, "bag full for coupon " + serial);
            }
            used.Add(serial);
            Items.Transaction transaction = new Items.Transaction(character);
            character.Money += reward[0];
            transaction.SetMoney(character.Money);
            Items.Put(server.World, character, (ushort)reward[1], reward[2], transaction);
            transaction.Send(session);
            session.Send(Session.Ack(Code.QA_Coupon));
            return string.Format("{0} used coupon {1}: money {2}, item {3} x{4}", character.Name, serial, character.Money, reward[1], reward[2]);
        }
    }
}
