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
        }
    }
}
