/*
 * Holds quest-dungeon state (an optional end time, a kill counter pair and two UI flags), filled
 * by Deserialize from a binary reader and reset by Clear.
 */
using System;

namespace Logic.NFeature.NProperty.NThemaDungeon
{
    public class QuestDungeon
    {
        public DateTime QuestEndTime = new DateTime();
        public bool DungeonUI = false;
        public bool MainUI;

        public QuestDungeon()
        {
        }

        public void Clear()
        {
            QuestEndTime = DateTime.MinValue;
            DungeonUI = false;
            // As in the other dungeon types, Clear sets MainUI true, whereas a new instance starts
            // with it false.
            MainUI = true;
            KillMobCurrentCount = 0;
            KillMobMaxCount = 0;
        }

        public int KillMobCurrentCount = 0;
        public int KillMobMaxCount = 0;
        public void Deserialize(Swift.Infra.IO.AReader reader)
        {
            bool result = true;

            bool hasQuestEndTime;
            result = reader.Read(out hasQuestEndTime);
            // The end time is present on the stream only when this flag is set; otherwise
            // QuestEndTime keeps whatever value it held before.
            if (hasQuestEndTime == true)
            {
                result = reader.Read(out QuestEndTime);
            }

            int current;
            result = reader.Read(out current);

            int max;
            result = reader.Read(out max);

            KillMobCurrentCount = current;
            KillMobMaxCount = max;

            result = reader.Read(out DungeonUI);
            result = reader.Read(out MainUI);

            Swift.Infra.Trace.Assert(result == true);
        }
    }
}
