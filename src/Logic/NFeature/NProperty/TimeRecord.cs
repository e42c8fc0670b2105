/*
 * Keeps one DateTime per EType value in an array indexed by the enum's number, with a few named
 * properties that read and write single slots. Deserialize fills slots from a stream of type and
 * time pairs, and Close resets every slot to DateTime.MinValue.
 */
using System;
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic.NFeature.NProperty
{
    /// <summary>
    /// TimeRecord는 타입별 시간을 기록
    /// </summary>
    public class TimeRecord
    {
        public enum EType
        {
            initEliteDungeonTime = 1,
            initDailyDuty = 2,
            guildBanquetCreateTime = 3,
            guildBanquetEnterTime = 4,
            staminaTime = 5,
            initExpeditionDungeonTime = 6,
            initMiniDungeonTime = 7,
            initFriendFollowTime = 8,
            initNicknameChangeTime = 9,
            initNetPyramid = 10,
            initDailyDungeon = 11,
            initMulungDojo = 12,

            MurungBestRecord = 13,
            GuilderPlayTime = 14,
            GuilderBanquetExp = 15,
            GuilderExpeditionEndTime = 16,

            ActiveSkillSet = 17,

            initQuestDungeon = 18,
            initQuizDungeon = 19,
            initWeeklyDuty = 20,
            UseFreeStaminaTime = 21,

            __MAX__
        }


        /// <summary>
        /// The length is __MAX__, which is 22, so the valid indices are 0 to 21. Slot 0 has no
        /// EType name and is written only if the stream sends type 0.
        /// </summary>
        private DateTime[] initTime = new DateTime[(int) EType.__MAX__];

        /// <summary>
        /// Returns the array itself, so writes through it change this record.
        /// </summary>
        public DateTime[] InitTime
        {
            get { return initTime; }
        }

        public DateTime GuildBanquetCreateTime
        {
            get { return initTime[(int) EType.guildBanquetCreateTime]; }
            set { initTime[(int) EType.guildBanquetCreateTime] = value; }
        }

        public DateTime GuildBanquetEnterTime
        {
            get { return initTime[(int) EType.guildBanquetEnterTime]; }
            set { initTime[(int) EType.guildBanquetEnterTime] = value; }
        }

        public DateTime NicknameChangeTime
        {
            get { return initTime[(int) EType.initNicknameChangeTime]; }
            set { initTime[(int) EType.initNicknameChangeTime] = value; }
        }

        public DateTime UseFreeStaminaTime
        {
            get { return this.initTime[(int)EType.UseFreeStaminaTime]; }
            set { this.initTime[(int)EType.UseFreeStaminaTime] = value; }
        }

        public void Close()
        {
            // i holds the bound and c is the counter, so all 22 slots, including slot 0, are
            // reset.
            for (int i = Convert.ToInt32(EType.__MAX__), c = 0; c < i; ++c)
            {
                this.initTime[c] = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Slots whose type is absent from the stream keep their previous value, because nothing is
        /// cleared first.
        /// </summary>
        public void Deserialize(AReader reader)
        {
            bool result;
            byte size;

            const bool isSuccess = true;
            result = reader.Read(out size);
            Trace.Assert(isSuccess == result);

            for (byte i = 0; i < size; ++i)
            {
                Byte timeRecordType;
                result = reader.Read(out timeRecordType);
                DateTime timeRecordData;
                result = reader.Read(out timeRecordData);
                Trace.Assert(isSuccess == result);

                // Types of 22 or more would fall outside the array, so they are reported through
                // Trace.Fail and skipped while later pairs are still read. For example, type 5
                // lands in the staminaTime slot, while type 30 is dropped.
                if (timeRecordType >= (byte)EType.__MAX__)
                {
                    Trace.Fail("Wrong TimeRecordType : " + timeRecordType);
                    continue;
                }

                this.initTime[timeRecordType] = timeRecordData;
            }
        }
    }
}
