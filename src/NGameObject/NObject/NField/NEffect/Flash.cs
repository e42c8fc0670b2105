/*
 * Non-pooled data for a flash effect: FlashRoot holds the agent, start and end coordinates and a
 * scale factor, and Flash pairs a root with a Visual plus a settable Ratio.
 */
namespace NGameObject.NObject.NField.NEffect
{
    public class FlashRoot
    {
        public FlashRoot(Agent agent, int fromX, int fromY, int toX, int toY, int factorPercent)
        {
            this.Agent  = agent;
            this.FromX  = fromX;
            this.FromY  = fromY;
            this.ToX    = toX;
            this.ToY    = toY;
            // The percentage is turned into a float factor, so 150 gives 1.5 and 25 gives 0.25.
            this.Factor = factorPercent / 100.0f;
        }
        public Agent Agent          { get; private set; }
        public int FromX            { get; private set; }
        public int FromY            { get; private set; }
        public int ToX              { get; private set; }
        public int ToY              { get; private set; }
        public float Factor         { get; private set; }
    }

    public class Flash : NBase.ALogicObject
    {
        public Flash(FlashRoot root, NCommon.Visual visual)
        {
            this.Root    = root;
            this.Visual  = visual;
        }
        public FlashRoot Root     { get; private set; }
        public NCommon.Visual Visual { get; private set; }
        /// <summary>
        /// The one value here that stays writable after construction.
        /// </summary>
        public float Ratio          { get; set; }
    }
}
