/*
 * Turns the summed HP gauge on or off, using the same flag layout as SN_MultiBossGauge. When the
 * gauge is shown, it gathers the slot entries and the current HP of ground monsters for
 * OnSumHPGaugeOn.
 */
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_SumHPGauge : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_SumHPGauge; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify;
            verify = reader.Read(out bool isOnHPGauge); Trace.Assert(next == verify);

            if (isOnHPGauge == false)
            {
                // Gauge off clears the request; a hidden gauge keeps it.
                Logic.Static.Entity.User.Expedition.IsRequestSumHPGauge = false;
                GameWorld.OnSumHPGaugeOff();
                return;
            }

            verify = reader.Read(out bool visible); Trace.Assert(next == verify);
            if (visible == false)
            {
                GameWorld.OnSumHPGaugeOff();
                return;
            }

            // packCode and count are read only when the gauge is both on and visible.
            verify = reader.Read(out string packCode);
            verify = reader.Read(out int count); Trace.Assert(next == verify);
            List<int> uiIndexes = new List<int>();
            List<string> monsterInfos = new List<string>();

            int uiIndex = 0;
            string monsterInfo = string.Empty;
            // Each iteration reads a UI index and a monster info string, so uiIndexes[i] and
            // monsterInfos[i] describe the same slot.
            for (int i = 0; i < count; i++)
            {
                verify = reader.Read(out uiIndex); Trace.Assert(next == verify);
                uiIndexes.Add(uiIndex);
                verify = reader.Read(out monsterInfo); Trace.Assert(next == verify);
                monsterInfos.Add(monsterInfo);
            }

            verify = reader.Read(out ulong blockTime);
            // start gives the number of sync id and HP pairs that follow.
            verify = reader.Read(out int start); Trace.Assert(next == verify);

            Dictionary<ushort, long> groundMonsterSyncIdHPMap = new Dictionary<ushort, long>();

            ushort monsterSyncId = 0;
            long hp = 0;
            // Here each trailing entry is a ushort sync id and a long HP, so id 3 with hp 12000
            // becomes map[3] = 12000. Dictionary.Add throws ArgumentException if a sync id
            // repeats.
            for (int i = 0; i < start; i++)
            {
                verify = reader.Read(out monsterSyncId);
                verify = reader.Read(out hp);
                Trace.Assert(next == verify);
                groundMonsterSyncIdHPMap.Add(monsterSyncId, hp);
            }

            GameWorld.OnSumHPGaugeOn(packCode, blockTime, count, uiIndexes, monsterInfos, groundMonsterSyncIdHPMap);
        }
    }
}
