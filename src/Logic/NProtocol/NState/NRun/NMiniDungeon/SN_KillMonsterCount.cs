/*
 * Applies a mini-dungeon kill-count notice. It reads the remaining seconds and two number/count
 * pairs, and replaces the collection's count tree with exactly those two entries. When a listener
 * is attached it raises OnKillMonsterCount with the remaining seconds and the sum of both counts.
 */
using Swift.Infra;
using Swift.Infra.Network;
using Logic.NFeature.NProperty;
using Logic.NProtocol.NState.NRun.NMiniDungeon;
using Logic.NEvent;

namespace Logic.NProtocol.NState.NRun.NMiniDungeon
{
    //  =============================================================================
    ///<summary>
    /// [SN_KillMonsterCount]
    /// 몬스터 처치 수 통보
    ///</summary>
    //  =============================================================================
    class SN_KillMonsterCount : IPacket
    {
        //  =========================================================================
        public SN_KillMonsterCount()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.MiniDungeon.SN_KillMonsterCount;  }
        }
        //  =========================================================================
        public void	Execute( Swift.Infra.Network.Packet.Reader reader )
        {
            const bool easier = true;	// 쉬운 버전

            bool read;		

            int remainSec;
            // Payload order is remainSec, monsterNo, monsterCount, monsterGradeNo,
            // monsterGradeCount; the reads must follow it.
            read = reader.Read(out remainSec);

            int monsterNo;
            read = reader.Read(out monsterNo);

            int monsterCount;
            read = reader.Read(out monsterCount);

            int monsterGradeNo;
            read = reader.Read(out monsterGradeNo);

            int monsterGradeCount;
            read = reader.Read(out monsterGradeCount);

            Trace.Assert(easier == read);	

            NFeature.User user = Logic.Static.Entity.User;
            user.Property.MiniDungeon.RemainSec = remainSec;
            NFeature.NProperty.MiniDungeon.Collection collection = user.Property.MiniDungeon.collection;


            // Clearing first means the tree holds only this notice's two pairs, so entries from
            // earlier notices do not pile up.
            collection.CountTree.Clear();
            collection.CountTree.Add(monsterNo, monsterCount); 
            collection.CountTree.Add(monsterGradeNo, monsterGradeCount); 


            // Both counts are summed whatever their keys; for example, counts 5 and 2 give a total
            // of 7 for the event.
            int total = monsterCount + monsterGradeCount;
            if (null == Logic.NEvent.Static.GameMiniDungeon)
                return;
            Logic.NEvent.Static.GameMiniDungeon.OnKillMonsterCount(remainSec, total);

        }
        //  =========================================================================
    }
}
