namespace NPhysics
{
    namespace NMatrix
    {
        public class Coordinate
        {
            /// <summary>
            /// World pixel position.
            /// </summary>
            public struct Absolute
            {
                public float x;
                public float y;
                public Absolute(float x, float y)
                {
                    this.x = x;
                    this.y = y;
                }
            }

            /// <summary>
            /// Position local to the current terrain. jumpY is the height above the ground of that
            /// terrain.
            /// </summary>
            public struct Relative
            {
                public float x;
                public float y;
                public float jumpY;
                public Relative(float x, float y, float jumpY)
                {
                    this.x = x;
                    this.y = y;
                    this.jumpY = jumpY;
                }
            }

            /// <summary>
            /// Distance along one axis, e.g. from 40 to 25 gives 15.
            /// </summary>
            public static void GetDistance(int from, int to, out int distance)
            {
                distance = System.Math.Abs(to - from);
            }

            /// <summary>
            /// Straight-line distance between two points, truncated to a whole unit.
            /// </summary>
            public static void GetDistance(int fromX, int fromY, int toX, int toY, out int distance)
            {
                long dx = toX - fromX;
                long dy = toY - fromY;
                distance = (int)System.Math.Sqrt(dx * dx + dy * dy);
            }

            /// <summary>
            /// True (facing right) when the target is not left of the one looking at it.
            /// </summary>
            public static void GetDirection(int fromX, int toX, out bool direction)
            {
                direction = fromX <= toX;
            }
        }
    }
}
