// Stands in for the game server's operation part (Logic.NProtocol.NState.NRun.NOperate): the field's
// keep-alive ping, echoed with the client's tick so that the client can measure the round trip; the
// event reward table (QA_ReadEventReward: the stand-in's EventReward rows, each one item stock); the
// account's event count limits (SN_EventCountLimit: a limited event good's count bought today, after each buy);
// the account's count limits (SN_CountLimit: a limited cristal shop good's count bought this month, after each buy).
using System;
using System.Collections.Generic;
using System.Linq;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Operate;

namespace GameServer.Parts
{
    public class Operate : IPart
    {
        /// <summary>
        /// The stand-in's event reward table: its version and frame, and its rows (Resources/Table/
        /// EventReward.csv, the server's own sheet: a reward's code, its item and count).
        /// </summary>
        public const string EventRewardVersion = "1";
        public const uint EventRewardFrame = 1;
        public static readonly List<Dictionary<string, string>> EventRewards = Sheet.Read("EventReward");
        private const int StockTypeItem = 6;

        /// <summary>
        /// Each account's event count limits: a limit's index, how many it bought and the day of the first
        /// (the stand-in's limit rows are daily, so another day starts again from none).
        /// </summary>
        private static readonly Dictionary<Account, Dictionary<int, KeyValuePair<int, DateTime>>> eventCountTree = new Dictionary<Account, Dictionary<int, KeyValuePair<int, DateTime>>>();

        /// <summary>
        /// Each account's count limits: a limit's index, how many it bought and the time of the first
        /// (the stand-in's limited goods count by the month, as the client's CountLimit reads them).
        /// </summary>
        private static readonly Dictionary<Account, Dictionary<int, KeyValuePair<int, DateTime>>> countTree = new Dictionary<Account, Dictionary<int, KeyValuePair<int, DateTime>>>();

        public void Register(Server server)
        {
            server.Game(Code.QA_Ping, QA_Ping);
            server.Game(Code.QA_ReadEventReward, QA_ReadEventReward);
        }

        /// <summary>
        /// The event reward table as Logic.NFeature.EventReward reads it: its version and frame, then
        /// each reward's code and stocks (type, key, value, period, job); the client keeps the table
        /// it holds when both are its own.
        /// </summary>
        private string QA_ReadEventReward(Session session, Reader reader)
        {
            string version;
            uint frame;
            reader.Read(out version);
            reader.Read(out frame);
            Writer writer = Session.Ack(Code.QA_ReadEventReward);
            writer.Write(EventRewardVersion);
            writer.Write(EventRewardFrame);
            writer.Write(EventRewards.Count);
            foreach (Dictionary<string, string> row in EventRewards)
            {
                writer.Write(row["Code"]);
                writer.Write(1);
                writer.Write(StockTypeItem);
                writer.Write(long.Parse(row["Item"]));
                writer.Write(int.Parse(row["Count"]));
                writer.Write(0L);             // period: none
                writer.Write(0);              // any job
            }
            session.Send(writer);
            return string.Format("{0} reads event rewards version {1} frame {2} (client had \"{3}\" {4}): {5} reward(s)",
                session.Character.Name, EventRewardVersion, EventRewardFrame, version, frame, EventRewards.Count);
        }

        /// <summary>
        /// How many goods under that event count limit the session's account bought today.
        /// </summary>
        public static int EventCount(Session session, int index)
        {
            Dictionary<int, KeyValuePair<int, DateTime>> counts;
            KeyValuePair<int, DateTime> count;
            if (!eventCountTree.TryGetValue(session.Account, out counts) || !counts.TryGetValue(index, out count) || count.Value.Date != DateTime.Now.Date)
            {
                return 0;
            }
            return count.Key;
        }

        /// <summary>
        /// Counts one more buy under that event count limit and tells the client as SN_EventCountLimit
        /// reads it (the limit's index, the count, the day's first buy); returns the count.
        /// </summary>
        public static int CountEvent(Session session, int index)
        {
            Dictionary<int, KeyValuePair<int, DateTime>> counts;
            if (!eventCountTree.TryGetValue(session.Account, out counts))
            {
                counts = eventCountTree[session.Account] = new Dictionary<int, KeyValuePair<int, DateTime>>();
            }
            int count = EventCount(session, index) + 1;
            DateTime initialTime = 1 == count ? DateTime.Now : counts[index].Value;
            counts[index] = new KeyValuePair<int, DateTime>(count, initialTime);
            Writer writer = new Writer(Code.SN_EventCountLimit);
            writer.Write(index);
            writer.Write(count);
            writer.Write(initialTime);
            session.Send(writer);
            return count;
        }

        /// <summary>
        /// How many goods under that count limit the session's account bought in the month since its first.
        /// </summary>
        public static int LimitCount(Session session, int index)
        {
            Dictionary<int, KeyValuePair<int, DateTime>> counts;
            KeyValuePair<int, DateTime> count;
            if (!countTree.TryGetValue(session.Account, out counts) || !counts.TryGetValue(index, out count) || count.Value.AddMonths(1) <= DateTime.Now)
            {
                return 0;
            }
            return count.Key;
        }

        /// <summary>
        /// Counts one more buy under that count limit and tells the client as SN_CountLimit reads it
        /// (the limit's index, the count, the month's first buy, the time it is enabled from); returns the count.
        /// </summary>
        public static int CountLimit(Session session, int index)
        {
            Dictionary<int, KeyValuePair<int, DateTime>> counts;
            if (!countTree.TryGetValue(session.Account, out counts))
            {
                counts = countTree[session.Account] = new Dictionary<int, KeyValuePair<int, DateTime>>();
            }
            int count = LimitCount(session, index) + 1;
            DateTime initialTime = 1 == count ? DateTime.Now : counts[index].Value;
            counts[index] = new KeyValuePair<int, DateTime>(count, initialTime);
            Writer writer = new Writer(Code.SN_CountLimit);
            writer.Write(index);
            writer.Write(count);
            writer.Write(initialTime);
            writer.Write(initialTime);            // enabled since the first buy (the limit is enabled forever)
            session.Send(writer);
            return count;
        }

        /// <summary>
        /// The account's running count limits (this month's) or event count limits (today's) for the
        /// field entry, as CountLimit and EventCountLimit read them; a count limit adds the time it is enabled from.
        /// </summary>
        public static void WriteCounts(Writer writer, Account account, bool events)
        {
            Dictionary<int, KeyValuePair<int, DateTime>> counts;
            List<KeyValuePair<int, KeyValuePair<int, DateTime>>> running = new List<KeyValuePair<int, KeyValuePair<int, DateTime>>>();
            if ((events ? eventCountTree : countTree).TryGetValue(account, out counts))
            {
                running = counts.Where(c => events ? c.Value.Value.Date == DateTime.Now.Date : DateTime.Now < c.Value.Value.AddMonths(1)).ToList();
            }
            writer.Write(running.Count);
            foreach (KeyValuePair<int, KeyValuePair<int, DateTime>> each in running)
            {
                writer.Write(each.Key);
                writer.Write(each.Value.Key);
                writer.Write(each.Value.Value);
                if (!events)
                {
                    writer.Write(each.Value.Value);
                }
            }
        }

        private string QA_Ping(Session session, Reader reader)
        {
            ulong clientTick;
            reader.Read(out clientTick);
            Writer writer = Session.Ack(Code.QA_Ping);
            writer.Write(clientTick);
            session.Send(writer);
            return "pong " + clientTick;
        }
    }
}
