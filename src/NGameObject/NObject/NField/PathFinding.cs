/*
 * Data shapes for a terrain graph: a node pairs a terrain with its links, and each link names a
 * neighbouring terrain and one of eight compass directions.
 */
#region Usings

using System.Collections.Generic;
using NPhysics.NMatrix;

#endregion

namespace NGameObject.NObject.NField
{
    public class PathFinding
    {
        public class Node
        {
            public Terrain terrain;
            public List<Link> linkList;
        }

        public class Link
        {
            public enum EDirection
            {
                Left,
                LeftUp,
                Up,
                RightUp,
                Right,
                RightDown,
                Down,
                LeftDown,
            }

            private EDirection direction;
            public Terrain terrain;
        }
    }
}
