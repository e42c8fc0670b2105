/*
 * Describes one shot effect on the field: the effect data, its start tick, its length in
 * milliseconds, a start position and a target. The target is built either from a fixed world
 * position or from an agent plus a position local to that agent, and the constructor used decides
 * which fields are filled. Visual pieces are appended one at a time through AddVisual, each
 * pairing a visual element of the effect data with a loaded game object resource.
 */
namespace NGameObject.NObject.NField
{
    public class Shot : NBase.ALogicObject
    {
        public Shot(ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effect, ulong tick, uint timeLength, UnityEngine.Vector3 fromPosition, Target toTarget)
        {
            // The list is created up front so AddVisual can append without a null check, and
            // VisualList is empty until the first call.
            this.VisualList = new global::System.Collections.Generic.List<Visual>();

            this.Effect = effect;
            this.Tick = tick;
            this.TimeLength = timeLength;
            this.fromPosition = fromPosition;
            this.ToTarget = toTarget;
        }

        ///////////////////////////////////////////////////////////////////////////////////////
        //  private.
        ///////////////////////////////////////////////////////////////////////////////////////
        UnityEngine.Vector3 fromPosition;
        
        ///////////////////////////////////////////////////////////////////////////////////////
        //  public.
        ///////////////////////////////////////////////////////////////////////////////////////
        public ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight Effect { get; private set; }
        public ulong Tick { get; private set; }
        public uint TimeLength { get; private set; }//! ms.

        public global::System.Collections.Generic.List<Shot.Visual> VisualList { get; private set; }

        public UnityEngine.Vector3 FromPosition { get { return this.fromPosition; } }
        public Target ToTarget { get; private set; }

        /// <summary>
        /// Each call appends a new entry, even if the same flyweight and resource were added
        /// before.
        /// </summary>
        public void AddVisual(ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement flyweight, NBase.NObject.Resource.GameObject resource)
        {
            this.VisualList.Add(new Shot.Visual { flyweight = flyweight, resource = resource });
        }

        ///////////////////////////////////////////////////////////////////////////////////////
        //  inner class.
        ///////////////////////////////////////////////////////////////////////////////////////
        public class Target
        {
            /// <summary>
            /// Position-only target: ToAgent stays null and ToLocalPosition stays Vector3.zero.
            /// </summary>
            public Target(UnityEngine.Vector3 toPosition)
            {
                this.ToPosition = toPosition;
            }

            /// <summary>
            /// Agent-relative target: ToPosition stays Vector3.zero, so a null ToAgent is what
            /// tells the two kinds of target apart.
            /// </summary>
            public Target(Agent toAgent, UnityEngine.Vector3 toLocalPosition)
            {
                this.ToAgent = toAgent;
                this.ToLocalPosition = toLocalPosition;
            }
            
            ///////////////////////////////////////////////////////////////////////////////////////
            //  public.
            ///////////////////////////////////////////////////////////////////////////////////////
            public Agent ToAgent { get; private set; }
            public UnityEngine.Vector3 ToLocalPosition { get; private set; }
            public UnityEngine.Vector3 ToPosition { get; private set; }
        }

        /// <summary>
        /// A struct, so reading an entry from VisualList returns a copy, and assigning a field on
        /// that copy leaves the list entry unchanged.
        /// </summary>
        public struct Visual
        {
            public ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight.VisualElement flyweight;
            public NBase.NObject.Resource.GameObject resource;
        }
    }
}
