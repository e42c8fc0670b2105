// Stands in for the game server's ring event (Logic.NProtocol.NState.NRun.NOperate's QA_RingEventUpgrade,
// and the account's ring event records that the field join sends): the event of the shipped RingEvent
// sheet that is on now, each account's start of it (its time record), its state and its ring's level (its
// limiters), and the upgrade of the character's ring of the row (worn or in the bag) by one level, up to
// the ring's most stars (Item.csv's Equip.Upgrade.MaxLevel); a character without the ring, or with it at
// its most stars, is refused.
using System;
using System.Collections.Generic;
using System.IO;
using Swift.Infra.Network.Packet;
using Code = Logic.NProtocol.NCode.Game.Operate;
using TimeRecordType = Logic.NFeature.NProperty.TimeRecordAccount.EType;
using LimiterType = Logic.NFeature.NProperty.AccountLimiter.EType;
using RingEventState = NGameProcess.NField.NFunction.RingEvent.RingEventState;

namespace GameServer.Parts
{
    public class RingEvent : IPart
    {
        /// <summary>
        /// A row of the RingEvent sheet: its index, time, ring item and the ring's most stars.
        /// </summary>
        private class Row
        {
            public int Index;
            public DateTime StartTime;
            public DateTime EndTime;
            public ushort ItemIndex;
            public int MaxLevel;
        }

        /// <summary>
        /// An account's ring event: when it started, the character whose ring it raises, the state
        /// and the ring's level.
        /// </summary>
        private class Record
        {
            public DateTime Start;
            public long CharacterNo;
            public RingEventState State;
            public int Level;
        }

        private List<Row> rowList = new List<Row>();
        private Dictionary<Account, Record> recordTree = new Dictionary<Account, Record>();

        public void Register(Server server)
        {
            string tablePath = Path.Combine(AppContext.BaseDirectory, "Resources", "Table");
            Dictionary<string, Dictionary<string, string>> itemTree = new Dictionary<string, Dictionary<string, string>>();
            foreach (Dictionary<string, string> row in Read(Path.Combine(tablePath, "Item.csv")))
            {
                itemTree[row["Code"]] = row;
            }
            foreach (Dictionary<string, string> row in Read(Path.Combine(tablePath, "RingEvent.csv")))
            {
                Dictionary<string, string> item = itemTree[row["ItemCode"]];
                rowList.Add(new Row
                {
                    Index = int.Parse(row["Index"]),
                    StartTime = DateTime.Parse(row["StartTime"]),
                    EndTime = DateTime.Parse(row["EndTime"]),
                    ItemIndex = ushort.Parse(item["Index"]),
                    MaxLevel = int.Parse(item["Equip.Upgrade.MaxLevel"]),
                });
            }
            server.Game(Code.QA_RingEventUpgrade, QA_RingEventUpgrade);
        }

        private static IEnumerable<Dictionary<string, string>> Read(string file)
        {
            if (!File.Exists(file))
            {
                return new Dictionary<string, string>[0];
            }
            return new Swift.Infra.NSheet.Table(File.ReadAllText(file)).DataSet.Values;
        }

        private Row Active()
        {
            DateTime now = DateTime.Now;
            return rowList.Find(row => now >= row.StartTime && now < row.EndTime);
        }

        private static Item Ring(Character character, Row row)
        {
            return character.Suit.Find(item => item.Index == row.ItemIndex) ?? character.Bag.Find(item => item.Index == row.ItemIndex);
        }

        /// <summary>
        /// The account's time records and limiters as the field join sends them: the gacha tabs' next
        /// free draws that the account has used (Parts/Gacha.cs); while an event is on, its start (begun
        /// at the account's first field entry in it) and its state and ring level.
        /// </summary>
        public void WriteRecords(Writer writer, Account account, Character character, DateTime[] gachaFreeTime)
        {
            List<int> usedFree = new List<int>();
            for (int gacha = 0; null != gachaFreeTime && gacha < gachaFreeTime.Length; gacha++)
            {
                if (DateTime.MinValue != gachaFreeTime[gacha])
                    usedFree.Add(gacha);
            }
            Row row = Active();
            writer.Write((byte)(usedFree.Count + (null == row ? 0 : 1)));
            foreach (int gacha in usedFree)
            {
                writer.Write((byte)(TimeRecordType.gachaEquipFreeHour + gacha));
                writer.Write(gachaFreeTime[gacha]);
                writer.Write(0);
            }
            if (null == row)
            {
                writer.Write(0);              // limiters
                return;
            }
            Record record;
            if (!recordTree.TryGetValue(account, out record))
            {
                Item ring = Ring(character, row);
                record = new Record { Start = DateTime.Now, CharacterNo = character.No, Level = null == ring ? 0 : ring.Upgrade };
                recordTree[account] = record;
            }
            writer.Write((byte)TimeRecordType.ringEventStart);
            writer.Write(record.Start);
            writer.Write(row.Index);

            writer.Write(2);
            writer.Write((long)LimiterType.ringEvent);
            writer.Write((int)LimiterType.ringEvent);
            writer.Write(row.Index);
            writer.Write(record.Start);
            writer.Write((long)record.State);
            writer.Write(0);                  // seconds played towards the next upgrade
            writer.Write((long)LimiterType.ringEventItem);
            writer.Write((int)LimiterType.ringEventItem);
            writer.Write(row.Index);
            writer.Write(record.Start);
            writer.Write(record.CharacterNo);
            writer.Write(record.Level);
        }

        /// <summary>
        /// Raises the character's ring of the event by a level; the event goes on to the next upgrade,
        /// or ends at the ring's most stars.
        /// </summary>
        private string QA_RingEventUpgrade(Session session, Reader reader)
        {
            Character character = session.Character;
            Row row = Active();
            Record record;
            if (null == character || null == row || !recordTree.TryGetValue(session.Account, out record))
            {
                return session.Refuse(Code.QA_RingEventUpgrade, World.ErrorUnknown, "no ring event on");
            }
            Item ring = Ring(character, row);
            if (null == ring)
            {
                return session.Refuse(Code.QA_RingEventUpgrade, World.ErrorUnknown, character.Name + " has no ring " + row.ItemIndex);
            }
            if (ring.Upgrade >= row.MaxLevel)
            {
                return session.Refuse(Code.QA_RingEventUpgrade, World.ErrorUnknown, string.Format("ring {0} is at its most level {1}", row.ItemIndex, ring.Upgrade));
            }
            ring.Upgrade++;
            record.Level = ring.Upgrade;
            record.State = ring.Upgrade >= row.MaxLevel ? RingEventState.FinishedUpgrade : RingEventState.Run;

            Writer writer = Session.Ack(Code.QA_RingEventUpgrade);
            writer.Write(ring.No);
            writer.Write(record.Level);
            writer.Write((int)record.State);
            session.Send(writer);
            return string.Format("{0} raises ring {1} to level {2} of {3}, {4}", character.Name, row.ItemIndex, record.Level, row.MaxLevel, record.State);
        }
    }
}
