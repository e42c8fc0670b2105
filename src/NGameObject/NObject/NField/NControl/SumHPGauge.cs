/*
 * Gathers boss health data for a gauge: an enable flag, the maximum health, and packet data made
 * of a portrait icon, per-entry HP data and a map from ushort keys to long values. Its Control is
 * cast to the multi-boss gauge type.
 */
namespace NGameObject.NObject.NField.NControl
{
    using global::System.Collections.Generic;
    using Logic.NFeature;
    using Logic.NFeature.NAgent;
    using NGameObject.NControl;

    public class SumHPGauge : AObjectControl
    {
        new public NGameObject.NControl.MultiBossGauge Control
        {
            get { return this.GetControl() as NGameObject.NControl.MultiBossGauge; }
        }

        public bool EnableCheck;
        public ulong MaxHealth;

        public Data PacketData = new Data();

        public class Data
        {
            public class HPData
            {
                public int hpRatio;
                public string hpIconName;
                public ulong maxHP;
            }

            public string portraitIcon;
            public List<HPData> HPDataList = new List<HPData>();
            public Dictionary<ushort , long> BossTree = new Dictionary<ushort, long>();
        }

        /// <summary>
        /// Resets every field to an empty state while reusing the same list and dictionary, so
        /// references held elsewhere see them emptied; portraitIcon becomes empty, not null.
        /// </summary>
        public void DataClear()
        {
            EnableCheck = false;
            MaxHealth = 0;
            PacketData.portraitIcon = string.Empty;
            PacketData.HPDataList.Clear();
            PacketData.BossTree.Clear();
        }
    }
}
