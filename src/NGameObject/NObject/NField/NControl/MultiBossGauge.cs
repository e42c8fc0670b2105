/*
 * Holds the multi-boss gauge state: an enable flag, a maximum health and a Data block. The Data
 * block has a portrait icon, a list of HP entries and the bosses indexed both by uint key and by
 * string code. DataClear resets all of this in place, so the same Data instance can be filled
 * again.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
    public class MultiBossGauge : AObjectControl
    {
        public bool EnableCheck=false;

        public ulong MaxHealth;

        /// <summary>
        /// Allocated once; DataClear empties its collections rather than replacing them, so any
        /// reference to PacketData or its lists stays valid.
        /// </summary>
        public Data PacketData = new Data();
        public class Data
        {
            public string portraitIcon;
            public List<HPData> HPDataList = new List<HPData>();
            /// <summary>
            /// Two indexes over the bosses, by uint key and by string code. DataClear clears both
            /// together, so they are emptied in step.
            /// </summary>
            public Dictionary<uint, Agent> BossTree = new Dictionary<uint, Agent>();
            public Dictionary<string, Agent> BossCodeTree = new Dictionary<string, Agent>();
            public class HPData
            {
                public int hpRatio;
                public string hpIconName;
                public ulong maxHP;
            }
        }

        public NGameObject.NControl.MultiBossGauge Control
        {
            get { return this.GetControl() as NGameObject.NControl.MultiBossGauge; }
        }

        /// <summary>
        /// Sets the portrait to an empty string, not null, zeroes MaxHealth and turns EnableCheck
        /// off. The Data object and its collections stay allocated.
        /// </summary>
        public void DataClear()
        {
            this.EnableCheck = false;
            this.MaxHealth = 0;
            this.PacketData.portraitIcon = string.Empty;
            this.PacketData.HPDataList.Clear();
            this.PacketData.BossTree.Clear();
            this.PacketData.BossCodeTree.Clear();
        }
    }
}
