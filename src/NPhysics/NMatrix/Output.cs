/*
 * Result structs for a movement check. EStatus nests its enum so values read EStatus.Enum.Goal.
 * AirOutput holds a status, FallOutput a Terrain, and Output a status plus an offset.
 */
namespace NPhysics.NMatrix
{
    public struct EStatus
    {
        public enum Enum
        {
            Goal,
            EndPoint,
            Block,
        }
    }

    public struct AirOutput
    {
        public EStatus.Enum Status; // 0: Goal, 1: EndPoint, 2: Block
    }

    public struct FallOutput
    {
        public Terrain Terrain;
    }

    public struct Output
    {
        public EStatus.Enum     Status; // 0: Goal, 1: EndPoint, 2: Block
        public int              endPointNextOffset;
    }
}
