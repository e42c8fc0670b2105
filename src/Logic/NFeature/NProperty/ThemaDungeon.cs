/*
 * Keeps one player's themed dungeon state: five per-dungeon state objects behind read-only
 * properties, one pending invitation, challenge records read from a stream, and a cash revive
 * counter. CaptureInvite and ReleaseInvite work as a pair guarded by isInviteAccept, so only one
 * invitation is held at a time. Deserialize adds entries to ChallengeTree. Close empties
 * ChallengeTree and the five sub-objects and resets DevOpen and enterSend, but leaves the invite
 * data, ModeIndex, AutoHunt, Flyweight and the revive count as they are.
 */
using Logic.NTable.NFlyweight.NThemaDungeon;
using Swift.Infra;
using Swift.Infra.IO;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Logic.NFeature.NProperty
{
    public class ThemaDungeon
    {
        /// <summary>
        /// True while an invitation is stored in inviteData, which makes a second CaptureInvite
        /// fail until ReleaseInvite is called.
        /// </summary>
        private bool isInviteAccept;
        /// <summary>
        /// Created once and reused: capture and release overwrite its fields rather than replacing
        /// the instance.
        /// </summary>
        private InviteData inviteData = new InviteData();
        private NThemaDungeon.NetPyramid netPyramid = new NThemaDungeon.NetPyramid();
        private NThemaDungeon.DailyDungeon dailyDungeon = new NThemaDungeon.DailyDungeon();
        private NThemaDungeon.MulungDojo mulungDojo = new NThemaDungeon.MulungDojo();
        private NThemaDungeon.QuestDungeon questDungeon = new NThemaDungeon.QuestDungeon();
        private NThemaDungeon.QuizDungeon quizDungeon = new NThemaDungeon.QuizDungeon();

        public enum EDungeonType
        {
            None,
            NetPyramid,
            __Max__
        }

        public class Reward
        {
            public enum RewardType
            {
                None,
                Cash,
                Empty,
                GoldLeaf,
                Item,
                Meso
            }
        }

        /// <summary>
        /// One challenge record as read by Deserialize, stored in ChallengeTree under its index.
        /// </summary>
        public class Challenge
        {
            public int index;
            public int success;
            public DateTime challengeEndTime;
        }

        public class InviteData
        {
            // invited
            public int    ThemaDungeonIndex { get; set; }
            public int    ModeIndex { get; set; }
            public long   DungeonNo { get; set; }
            public ushort ToInfraIndex { get; set; }
        }

        public ThemaDungeon()
        {
            this.DevOpen = false;
            this.Flyweight = null;
            this.enterSend = false;
        }

        public NThemaDungeon.NetPyramid NetPyramid
        {
            get { return this.netPyramid; }
        }

        public NThemaDungeon.DailyDungeon DailyDungeon
        {
            get { return this.dailyDungeon; }
        }

        public NThemaDungeon.MulungDojo MulungDojo
        {
            get { return this.mulungDojo; }
        }

        public NThemaDungeon.QuestDungeon QuestDungeon
        {
            get { return this.questDungeon; }
        }

        public NThemaDungeon.QuizDungeon QuizDungeon
        {
            get { return this.quizDungeon; }
        }

        #region                                                              : Property

        public bool DevOpen { get; set; }

        # region                                                : 입장 상태

        public bool enterSend { get; set; }

        #endregion

        // properties
        public Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight Flyweight { get; set; }
        private int cashReviveCount;
        public int ModeIndex { get; set; }
        public bool AutoHunt { get; set; }

        /// <summary>
        /// Keyed by Challenge.index. Dictionary.Add in Deserialize throws on a repeated key, so
        /// Close must empty this before the same records are read again.
        /// </summary>
        public Dictionary<int, Challenge> ChallengeTree = new Dictionary<int, Challenge>();

        #endregion

        public void Close()
        {
            this.DevOpen = false;
            this.enterSend = false;
            this.ChallengeTree.Clear();
            this.dailyDungeon.Clear();
            this.netPyramid.Clear();
            this.mulungDojo.Clear();
            this.questDungeon.Clear();
            this.quizDungeon.Clear();
        }

        #region [FUNC]

        /// <summary>
        /// Returns the shared instance, so a caller holding it sees later CaptureInvite or
        /// ReleaseInvite changes.
        /// </summary>
        public ThemaDungeon.InviteData GetInviteData()
        {
            return this.inviteData;
        }

        /// <summary>
        /// If an invitation is already held, returns false and keeps it; otherwise stores all four
        /// values and returns true.
        /// </summary>
        public bool CaptureInvite(int themaDungeonIndex, int modeIndex, long DungeonNo, ushort toInfraIndex)
        {
            if (isInviteAccept)
            {
                return false;
            }

            this.isInviteAccept = true;

            // invited
            this.inviteData.ThemaDungeonIndex = themaDungeonIndex;
            this.inviteData.ModeIndex = modeIndex;
            this.inviteData.DungeonNo = DungeonNo;
            this.inviteData.ToInfraIndex = toInfraIndex;

            return true;
        }

        /// <summary>
        /// Returns false if nothing is held; otherwise clears the flag and zeroes all four fields,
        /// so GetInviteData then reports zeros.
        /// </summary>
        public bool ReleaseInvite()
        {
            if (!isInviteAccept)
            {
                return false;
            }

            this.isInviteAccept = false;

            // invited
            this.inviteData.ThemaDungeonIndex = 0;
            this.inviteData.ModeIndex = 0;
            this.inviteData.DungeonNo = 0;
            this.inviteData.ToInfraIndex = 0;

            return true;
        }

        /// <summary>
        /// Reads a byte count, so at most 255 records, then reads index, success and
        /// challengeEndTime for each record in that order, which must match the writer's layout.
        /// Existing entries are not cleared first.
        /// </summary>
        public void Deserialize(AReader reader)
        {
            bool result;

            const bool isSuccess = true;

            byte cnt;
            result = reader.Read(out cnt);
            Trace.Assert(isSuccess == result);

            for (byte i = 0; i < cnt; ++i)
            {
                Challenge data = new Challenge();
                result = reader.Read(out data.index);
                Trace.Assert(isSuccess == result);
                
                result = reader.Read(out data.success);
                Trace.Assert(isSuccess == result);

                result = reader.Read(out data.challengeEndTime);
                Trace.Assert(isSuccess == result);

                // Throws if the index is already present, including one left by an earlier
                // Deserialize without a Close.
                this.ChallengeTree.Add(data.index, data);
            }
        }

        #region               : 부활 횟수
        /// <summary>
        /// Starts the count at 1 rather than 0; for example, Init followed by two
        /// AddCashReviveCount calls leaves 3.
        /// </summary>
        public void InitCashReviveCount()
        {
            this.cashReviveCount = 1;
        }

        public void AddCashReviveCount()
        {
            ++this.cashReviveCount;
        }

        public void SetCashReviveCount(int cashReviveCount)
        {
            this.cashReviveCount = cashReviveCount;
        }

        public int GetCashReviveCount()
        {
            return this.cashReviveCount;
        }
        #endregion
        #endregion
    }
}
