/*
 * Holds the runtime state of system tutorials: subjects keyed by string, registered waypoints and
 * waypoint groups, a map from UI buttons to their waypoint, the active subject, and the effect
 * data for active, looping and clear effects. A Waypoint ties a subject to a button and has
 * settable OriginalHandler and OriginalReturnKey slots. A WaypointGroup gathers waypoints under
 * one game object and carries an ActiveCount. Each waypoint and each group owns an ActiveEffect,
 * which stores placement settings for an effect object and unloads that object when cleared.
 */
using system = System;

namespace NGameObject.NObject.NField
{
    public partial class SystemTutorial
    {
        public SystemTutorial()
        {
            this.SubjectTree = new system::Collections.Generic.Dictionary<string, Subject>();
            // Waypoints and groups are stored as keys that map to themselves, so these
            // dictionaries work as sets. Neither class overrides Equals or GetHashCode, so lookups
            // compare references.
            this.WaypointTree = new system::Collections.Generic.Dictionary<Waypoint, Waypoint>();
            this.WaypointGroupTree = new system::Collections.Generic.Dictionary<WaypointGroup, WaypointGroup>();
            // Keyed by button, so each button maps to at most one waypoint at a time.
            this.WaypointEffectTree = new system::Collections.Generic.Dictionary<UIBase.NComponent.CUIButton, Waypoint>();

            // No subject is active until a caller assigns one.
            this.ActiveSubject = null;
        }

        ///////////////////////////////////////////////////////////////////////////////////////
        //  public
        ///////////////////////////////////////////////////////////////////////////////////////
        public system::Collections.Generic.Dictionary<string, Subject> SubjectTree { get; private set; }
        public system::Collections.Generic.Dictionary<Waypoint, Waypoint> WaypointTree { get; private set; }
        public system::Collections.Generic.Dictionary<WaypointGroup, WaypointGroup> WaypointGroupTree { get; private set; }
        public system::Collections.Generic.Dictionary<UIBase.NComponent.CUIButton, Waypoint> WaypointEffectTree { get; private set; }


        public Subject ActiveSubject { get; set; }


        public UnityEngine.GameObject GameObject { get; set; }
        public UnityEngine.MonoBehaviour MonoBehaviour { get; set; }

        public bool FadeText { get; set; }

        public ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight ActiveEffectFlyweight { get; set; }
        public ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight ActiveEffectLoopFlyweight { get; set; }
        public ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight ClearEffectFlyweight { get; set; }

        ///////////////////////////////////////////////////////////////////////////////////////
        //  internal classes.
        ///////////////////////////////////////////////////////////////////////////////////////
        public class ActiveEffect
        {
            public ActiveEffect() { }

            ///////////////////////////////////////////////////////////////////////////////////////
            //  public
            ///////////////////////////////////////////////////////////////////////////////////////
            public UnityEngine.GameObject Parent { get; private set; }
            public int Layer { get; private set; }
            public UnityEngine.Vector3 Scale { get; private set; }
            public int RenderQueueOffset { get; private set; }
            public NBase.NObject.Resource.GameObject Resource { get; set; }
            public UnityEngine.Vector2 PositionOffset { get; private set; }
            public global::NBase.NObject.NFlyweight.Asset Flyweight { get; set; }

            /// <summary>
            /// Stores the placement settings and then calls ClearResource, so calling Init again
            /// unloads any loaded effect object and forgets its asset. The integer offsets become a
            /// Vector2; for example, (3, -2) gives (3.0, -2.0).
            /// </summary>
            public void Init(UnityEngine.GameObject parent, int layer, UnityEngine.Vector3 scale, int renderQueueOffset, int positionOffsetX, int positionOffsetY)
            {
                this.Parent = parent;
                this.Layer = layer;
                this.Scale = scale;
                this.RenderQueueOffset = renderQueueOffset;
                this.PositionOffset = new UnityEngine.Vector2(positionOffsetX, positionOffsetY);

                ClearResource();
            }

            public void ClearResource()
            {
                // Unloads through the resource system only when something is loaded. Resource and
                // Flyweight are set to null either way, so a second call does nothing more than
                // those assignments.
                if (null != this.Resource)
                    NBase.NProcess.NPerform.Resource.Unload(this.Resource);

                this.Resource = null;
                this.Flyweight = null;
            }
        }

        public class Waypoint
        {
            /// <summary>
            /// checkSp and checkEp default to null, and Group starts null until set through its
            /// setter. The new ActiveEffect is not initialised here, unlike the one in
            /// WaypointGroup.
            /// </summary>
            public Waypoint(Subject subject, UIBase.NComponent.CUIButton button, bool entryPoint, bool useStartEffect, UnityEngine.GameObject checkSp = null, UnityEngine.GameObject checkEp = null)
            {
                this.Subject = subject;
                this.Button = button;
                this.ActiveEffect = new ActiveEffect();
                this.EntryPoint = entryPoint;
                this.UseStartEffect = useStartEffect;
                this.Group = null;
                this.CheckSp = checkSp;
                this.CheckEp = checkEp;
            }

            ///////////////////////////////////////////////////////////////////////////////////////
            //  public
            ///////////////////////////////////////////////////////////////////////////////////////
            public Subject Subject { get; private set; }
            public UIBase.NComponent.CUIButton Button { get; private set; }
            public ActiveEffect ActiveEffect { get; private set; }
            public bool EntryPoint { get; private set; }
            public bool UseStartEffect { get; private set; }

            public NBase.NObject.IHandler OriginalHandler { get; set; }
            public object OriginalReturnKey { get; set; }
            public WaypointGroup Group { get; set; }

            public UnityEngine.GameObject CheckSp { get; set; }
            public UnityEngine.GameObject CheckEp { get; set; }
        }

        public class WaypointGroup
        {
            /// <summary>
            /// Object must not be null, because its layer is read at once to initialise the effect
            /// with unit scale, render queue offset 1 and zero position offset.
            /// </summary>
            public WaypointGroup(UnityEngine.GameObject Object)
            {
                this.Object = Object;
                this.ActiveEffect = new ActiveEffect();

                // ActiveCount starts at 0, and nothing in this class changes it afterwards;
                // callers update it through the setter.
                ActiveCount = 0;
                WaypointTree = new system::Collections.Generic.Dictionary<Waypoint, Waypoint>();

                this.ActiveEffect.Init(Object, Object.layer, UnityEngine.Vector3.one, 1, 0, 0);
            }

            public UnityEngine.GameObject Object { get; private set; }
            public ActiveEffect ActiveEffect { get; private set; }

            /// <summary> 현재 활성화되어 있는 pointlist </summary>
            public int ActiveCount { get; set; }
            public system::Collections.Generic.Dictionary<Waypoint, Waypoint> WaypointTree { get; private set; }
        }

        public partial class Subject
        {
            /// <summary>
            /// StartCondition starts null, and Page and Context stay at their defaults until a
            /// caller assigns them.
            /// </summary>
            public Subject(ClientLogic.Table.NFlyweight.NTutorial.SystemTutorial.Flyweight flyweight)
            {
                this.Flyweight = flyweight;
                this.StartCondition = null;
            }

            ///////////////////////////////////////////////////////////////////////////////////////
            //  public
            ///////////////////////////////////////////////////////////////////////////////////////
            public ClientLogic.Table.NFlyweight.NTutorial.SystemTutorial.Flyweight Flyweight { get; private set; }
            public IStartCondition StartCondition { get; set; }
            public TPage Page { get; set; }
            public IContext Context { get; set; }

            ///////////////////////////////////////////////////////////////////////////////////////
            //  internal classes.
            ///////////////////////////////////////////////////////////////////////////////////////
            public class TPage
            {
                public TPage() { }

                ///////////////////////////////////////////////////////////////////////////////////////
                //  public
                ///////////////////////////////////////////////////////////////////////////////////////
                public ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Flyweight Flyweight { get; set; }
                public bool Pending { get; set; }
            }

            /// <summary>
            /// CheckStart receives the subject the condition belongs to and returns whether it may
            /// start.
            /// </summary>
            public interface IStartCondition
            {
                bool CheckStart(Subject subject);
            }
        }
    }
}
