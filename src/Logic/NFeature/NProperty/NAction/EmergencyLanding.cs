namespace Logic.NFeature.NProperty.NAction
{
    /// <summary>
    /// Queued answer to an emergency landing: the terrain and X to land on, whether the user is
    /// dead and the direction it faces. It carries no tick, so it is always due.
    /// </summary>
    public class EmergencyLanding : IWait
    {
        public ushort TerrainIndex { get; private set; }
        public int Offset { get; private set; }
        public bool Dead { get; private set; }
        public bool Direction { get; private set; }

        public void Init(ushort terrainIndex, int offset, bool dead, bool direction)
        {
            this.TerrainIndex = terrainIndex;
            this.Offset = offset;
            this.Dead = dead;
            this.Direction = direction;
        }

        public override bool IsFutureTick(ulong currentTick)
        {
            return false;
        }

        public static EmergencyLanding Create(ushort terrainIndex, int offset, bool dead, bool direction)
        {
            EmergencyLanding data = create<EmergencyLanding>();
            data.Init(terrainIndex, offset, dead, direction);
            return data;
        }

        public override void Destroy()
        {
            TerrainIndex = 0;
            Offset = 0;
            Dead = false;
            Direction = false;
            destroy<EmergencyLanding>();
        }
    }
}
