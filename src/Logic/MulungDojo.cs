/*
 * Holds one player's dojo record: coins, clear time and floor flags, ranking order and a cooldown
 * window. Deserialize overwrites the fields in a fixed order from the reader. Clear resets every
 * field to zero, false or DateTime.MinValue.
 */
using System;
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic
{
    namespace NFeature
    {
        namespace NProperty
        {
            namespace NThemaDungeon
            {
                public class MulungDojo
                {
                    #region Field
                    public int MulungCoin = 0;
                    public bool ClearTime = false;
                    public int ClearSecond = 0;
                    public bool FinishFloor = false;
                    public int ClearFloor = 0;
                    public int RankingOrder = 0;
                    public DateTime CoolTimeStartTime = new DateTime();
                    public DateTime CoolTimeEndTime = new DateTime();
                    public DateTime EndTime = new DateTime();
                    #endregion

                    public MulungDojo()
                    {
                    }

                    public void Clear()
                    {
                        MulungCoin = 0;
                        ClearTime = false;
                        ClearSecond = 0;
                        FinishFloor = false;
                        ClearFloor = 0;
                        RankingOrder = 0;
                        CoolTimeStartTime = DateTime.MinValue;
                        CoolTimeEndTime = DateTime.MinValue;
                        EndTime = DateTime.MinValue;
                    }

                    /// <summary>
                    /// Reads eight values in the order the fields are declared, up to
                    /// CoolTimeEndTime. EndTime is not read and keeps its earlier value.
                    /// </summary>
                    public void Deserialize(AReader reader)
                    {
                        bool IS_NEED_DRAIN = true;
                        bool is_need_drain;
                        is_need_drain = reader.Read(out MulungCoin);
                        is_need_drain = reader.Read(out ClearTime);
                        is_need_drain = reader.Read(out ClearSecond);
                        is_need_drain = reader.Read(out FinishFloor);
                        is_need_drain = reader.Read(out ClearFloor);
                        is_need_drain = reader.Read(out RankingOrder);
                        is_need_drain = reader.Read(out CoolTimeStartTime);
                        is_need_drain = reader.Read(out CoolTimeEndTime);
                        // Only the result of the last Read, for CoolTimeEndTime, reaches this
                        // assert.
                        Trace.Assert(IS_NEED_DRAIN == is_need_drain);
                    }
                }
            } // namespace NThemaDungeon
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
