/*
 * Holds a terrain index, a tick, an offset and a direction for a forced reset of an agent's
 * horizontal state. Create gets an instance from create<ForceInitializeHorizon>() and fills it
 * through Init. IsFutureTick holds the reset back while Tick is still ahead. Destroy clears all
 * four values before destroy<ForceInitializeHorizon>().
 */
namespace Logic.NFeature.NProperty.NAction
{
    /// <summary>
    /// Queued reset that puts an agent standing on a terrain at an X and direction from Tick on.
    /// </summary>
    public class ForceInitializeHorizon : IWait
    {
        public ushort TerrainIndex { get; private set; }
        public ulong Tick { get; private set; }
        public int Offset { get; private set; }
        public bool Direction { get; private set; }

        /// <summary>
        /// Init is public, so the values of an existing instance can also be set again outside
        /// Create.
        /// </summary>
        public void Init(ushort terrainIndex, ulong tick, int offset, bool direction)
        {
            this.TerrainIndex = terrainIndex;
            this.Tick = tick;
            this.Offset = offset;
            this.Direction = direction;
        }

        public override bool IsFutureTick(ulong currentTick)
        {
            // With Tick 50, a current tick of 50 gives false, so the reset applies on its own
            // tick.
            return Tick > currentTick;
        }

        public static ForceInitializeHorizon Create(ushort terrainIndex, ulong tick, int offset, bool direction)
        {
            ForceInitializeHorizon data = create<ForceInitializeHorizon>();
            data.Init(terrainIndex, tick, offset, direction);
            return data;
        }

        public override void Destroy()
        {
            TerrainIndex = 0;
            Tick = 0;
            Offset = 0;
            Direction = false;
            destroy<ForceInitializeHorizon>();
        }
    }
}
