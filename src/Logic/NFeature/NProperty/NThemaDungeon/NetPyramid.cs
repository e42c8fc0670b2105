/*
 * Holds the client-side state of a wave-based thema dungeon: wave timing, UI flags, reward
 * counters and a set of time-limited eye items. Deserialize reads one binary record in a fixed
 * order: header fields first, then the reward block through RewardDeserialize, then the eye items
 * through EyeItemDeserialize. All three must run in that sequence against the same reader. Clear
 * resets everything before the object is reused.
 */
using System;
using System.Collections.Generic;

namespace Logic.NFeature.NProperty.NThemaDungeon
{
    public class NetPyramid
    {
        /// <summary>
        /// One eye item entry, pairing a table flyweight with the window in which it is valid.
        /// </summary>
        public class EyeItem
        {
            public Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Flyweight Flyweight;
            public DateTime StartTime;   // 유효 기간
            public DateTime EndTime;     // 유효 기간
            public EyeItem()
            {
            }
        }

        public DateTime WaveStartTime = new DateTime();
        public DateTime WaveEndTime = new DateTime();
        public bool DungeonUI = false;
        public bool MainUI;

        public NetPyramid()
        {
        }

        public int Wave = 0;
        public int Life = 0;
        public int Point = 0;
        public int TotalExp = 0;
        Dictionary<int, EyeItem> eyeItemTree = new Dictionary<int, EyeItem>();

        public Dictionary<int, EyeItem> EyeItemTree
        {
            get { return eyeItemTree; }
        }

        public void Clear()
        {
            eyeItemTree.Clear();
            WaveStartTime = DateTime.MinValue;
            WaveEndTime = DateTime.MinValue;
            DungeonUI = false;
            // MainUI becomes true here, while a new instance starts with it false, so a cleared
            // object and a freshly built one differ in this flag.
            MainUI = true;
            Wave = 0;
            Life = 0;
            Point = 0;
            TotalExp = 0;
        }
        public void RewardDeserialize(Swift.Infra.IO.AReader reader)
        {
            bool result;

            int wave;
            result = reader.Read(out wave);

            int life;
            result = reader.Read(out life);

            int point;
            result = reader.Read(out point);

            int totalExp;
            result = reader.Read(out totalExp);

            Wave = wave;
            Life = life;
            Point = point;
            TotalExp = totalExp;

            //NEXT* 값
            int nextWave;
            // The next five reads advance the reader past the next-wave values and the grade
            // without storing them, so that EyeItemDeserialize, called next by Deserialize, starts
            // exactly at the eye-item count.
            result = reader.Read(out nextWave);
            int nextLife;
            result = reader.Read(out nextLife);
            int nextPoint;
            result = reader.Read(out nextPoint);
            int nextTotalExp;
            result = reader.Read(out nextTotalExp);

            int grade;
            result = reader.Read(out grade);
                    

        }
        public void EyeItemDeserialize(Swift.Infra.IO.AReader reader)
        {
            bool result = true;

            int eyeCount;
            result = reader.Read(out eyeCount);
            Swift.Infra.Trace.Assert(result == true);
            for (int i = 0; i < eyeCount; i++)
            {
                int flyweightIndex;
                result = reader.Read(out flyweightIndex);
                Swift.Infra.Trace.Assert(result == true);

                DateTime startTime;
                result = reader.Read(out startTime);
                Swift.Infra.Trace.Assert(result == true);

                DateTime endTime;
                result = reader.Read(out endTime);
                Swift.Infra.Trace.Assert(result == true);

                EyeItem eyeItem;
                // Entries are keyed by flyweight index and updated in place when already present;
                // the tree is not cleared here, so entries absent from this record stay from
                // earlier calls until Clear runs.
                bool find = eyeItemTree.TryGetValue(flyweightIndex, out eyeItem);
                if (find == false)
                {
                    eyeItem = new EyeItem();
                    eyeItemTree.Add(flyweightIndex, eyeItem);
                }
                eyeItem.Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.NNetPyramid.EyeItem.Static.Instance.Container.SearchIndex(flyweightIndex);
                eyeItem.StartTime = startTime;
                eyeItem.EndTime = endTime;
                
            }
        }
        public void Deserialize(Swift.Infra.IO.AReader reader)
        {
            bool result = true;
            result = reader.Read(out WaveStartTime);
            result = reader.Read(out WaveEndTime);

            result = reader.Read(out DungeonUI);
            result = reader.Read(out MainUI);

            Swift.Infra.Trace.Assert(result == true);

            RewardDeserialize(reader);

            EyeItemDeserialize(reader);
        }
    }
}
