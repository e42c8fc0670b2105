/*
 * Collects developer data: a list of ActionDebug snapshots, each holding an agent with a tick,
 * terrain index and x, y position, and an AutoQuestNavigation switch that starts off.
 */
namespace NGameObject.NObject.NSystem
{
    public class Develop
    {
        /// <summary>
        /// Created once and exposed by reference, so callers add to and clear this same list, which
        /// is never replaced.
        /// </summary>
        private global::System.Collections.Generic.List<ActionDebug> actionDebugList = new global::System.Collections.Generic.List<ActionDebug>();
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public Develop()
        {
        }
        public global::System.Collections.Generic.List<ActionDebug> ActionDebugList
        {
            get
            {
                return this.actionDebugList;
            }
        }
        public bool AutoQuestNavigation
        {
            get;
            set;
        }
        /// <summary>
        /// 서브 클래스 입니다.
        /// </summary>
        public class ActionDebug
        {
            public Logic.NFeature.IAgent Agent;
            public uint TerrainIndex;
            public ulong Tick;
            public int X;
            public int Y;
            /// <summary>
            /// 생성자 입니다.
            /// </summary>
            public ActionDebug(Logic.NFeature.IAgent agent, ulong tick, uint terrainIndex, int x, int y)
            {
                // The constructor takes tick before terrainIndex, the reverse of the field order,
                // so callers must follow the parameter order.
                this.Agent = agent;
                this.Tick = tick;
                this.TerrainIndex = terrainIndex;
                this.X = x;
                this.Y = y;
            }
        }
    }
}
