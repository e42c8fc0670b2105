/*
 * Turns the multi-boss gauge on or off from a flag-prefixed packet. When the gauge is shown, it
 * collects the boss slot list and the ground monster sync ids for OnMultiBossGaugeOn.
 */
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.Network.Packet;
using static Logic.NEvent.Static;
using static Logic.Static;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_MultiBossGauge : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_MultiBossGauge; } }

        public void Execute(Reader reader)
        {
            bool next = true;
            bool verify;
            verify = reader.Read(out bool multi); Trace.Assert(next == verify);

            // A false multi flag also clears the pending gauge request. A false visible flag below
            // only hides the gauge and leaves the request set.
            if (multi == false)
            {
                Logic.Static.Entity.User.Expedition.IsRequestMultiBossGauge = false;
                GameWorld.OnMultiBossGaugeOff();
                return;
            }

            verify = reader.Read(out bool visible); Trace.Assert(next == verify);
            if (visible == false)
            {
                GameWorld.OnMultiBossGaugeOff();
                return;
            }

            verify = reader.Read(out string packCode);
            verify = reader.Read(out int count); Trace.Assert(next == verify);
            List<int> uiIndexes = new List<int>();
            List<string> monsterInfos = new List<string>();

            int uiIndex = 0;
            string monsterInfo = string.Empty;
            // Entries are pairs of a UI index and a monster info string, kept at the same position
            // in both lists. For a count of 2 the reads go int, string, int, string, and a count
            // of zero or less reads none.
            for (int i = 0; i < count; i++)
            {
                verify = reader.Read(out uiIndex); Trace.Assert(next == verify);
                uiIndexes.Add(uiIndex);
                verify = reader.Read(out monsterInfo); Trace.Assert(next == verify);
                monsterInfos.Add(monsterInfo);
            }
            verify = reader.Read(out ulong blockTime);
            verify = reader.Read(out int start); Trace.Assert(next == verify);

            List<uint> groundMonsterSyncIds = new List<uint>();

            uint groundMonsterSyncId = 0;
            // The value read as start is the number of uint sync ids that follow blockTime.
            for (int i = 0; i < start; i++)
            {
                verify = reader.Read(out groundMonsterSyncId); Trace.Assert(next == verify);
                groundMonsterSyncIds.Add(groundMonsterSyncId);
            }

            GameWorld.OnMultiBossGaugeOn(packCode, blockTime, count, uiIndexes, monsterInfos, groundMonsterSyncIds);
        }
    }
}
