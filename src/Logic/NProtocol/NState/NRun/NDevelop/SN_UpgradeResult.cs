/*
 * Decodes a run of upgrade result records and passes the list to GameDevelop.OnUpgradeResult. Each
 * record is an item index followed by nine further fields, and records are read until an item
 * index read fails.
 */
#region

using System.Collections.Generic;
using Logic.NEvent;
using static Logic.NEvent.Static;
using UnityEngine;

#endregion

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    internal class SN_UpgradeResult : IPacket
    {
        public SN_UpgradeResult()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Develop.SN_UpgradeResult; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            var resultList = new List<UpgradeResult>();

            while (true)
            {
                var upgradeInfo = new UpgradeResult();
                // A failed item index read is the end marker. An empty payload still reports an
                // empty list.
                if (!reader.Read(out upgradeInfo.itemIndex))
                    break;

                // These nine reads follow the sender's field order and their results are not
                // tested, so adding or moving a field shifts every later value.
                reader.Read(out upgradeInfo.level);
                reader.Read(out upgradeInfo.additionalBonus);
                reader.Read(out upgradeInfo.luckyday);
                reader.Read(out upgradeInfo.safety);
                reader.Read(out upgradeInfo.protect);
                reader.Read(out upgradeInfo.seald);
                reader.Read(out upgradeInfo.upgrade);
                reader.Read(out upgradeInfo.downgrade);
                reader.Read(out upgradeInfo.nothing);

                resultList.Add(upgradeInfo);
            }

            GameDevelop.OnUpgradeResult(resultList);
        }
    }
}
