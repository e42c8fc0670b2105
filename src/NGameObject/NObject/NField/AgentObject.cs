/*
 * Runs each field agent through a per-frame state machine. AgentObject creates the Agent, stores
 * the initial state, attaches an AgentComponent to the field window's game object and then
 * initializes the agent. Each Update asks the current state for the next one; on a change it calls
 * OnExit, clears Context, swaps state and calls OnEntry. A null state either destroys the game
 * object or parks the agent in DestroyWait, and OnDestroy exits the current state and clears the
 * agent's resources.
 */
namespace NGameObject.NObject.NField
{
    public partial class AgentObject : NBase.ALogicObject
    {
        public interface IState
        {
            // Property
            #region Property
            /// <summary>
            /// 상태를 종료해도 되는가?
            /// </summary>
            bool IsPending { get; }
            #endregion

            // Method
            #region Method
            void OnEntry(NObject.NField.Agent agent);
            void OnExit(NObject.NField.Agent agent);

            IState OnLeave(NObject.NField.Agent agent);
            IState OnUpdate(NObject.NField.Agent agent);
            #endregion
        }

        /// <summary>
        /// The state is stored without calling OnEntry, so this constructor does not enter
        /// initState; the agent is initialized last, after Component is set.
        /// </summary>
        public AgentObject(AgentObject.IState initState)
        {
            this.Agent = new NObject.NField.Agent();

            this.State = initState;
            this.Context = null;

            // Requires Static.Instance.Field and its window to exist already.
            UnityEngine.GameObject gameObject = Static.Instance.Field.Window.Form.GameEntity.GameObject;

            this.Component = NBase.ALogicObjectComponent2<AgentObject>.Combine<NObject.NField.AgentComponent>(gameObject, this);
            this.Agent.Initialize(this);
        }

        public AgentObject.IState State { get; set; }
        public AgentObject.IContext Context { get; set; }
        public NObject.NField.Agent Agent { get; set; }
        public NObject.NField.AgentComponent Component { get; private set; }
    }

    // 상태 패턴 - 대기상태
    public class DestroyWait : AgentObject.IState
    {
        // 싱글톤
        #region Singleton
        public static DestroyWait Instance = new NObject.NField.DestroyWait();
        #endregion

        // Property
        #region Property
        public bool IsPending { get { return false; } }
        #endregion

        // Method
        #region Method
        public void OnEntry(NObject.NField.Agent agent)
        {
            // 모델 Deactive
            agent.Resource.SetActive(false);
        }
        /// <summary>
        /// Nothing to undo, since OnEntry only hides the model.
        /// </summary>
        public void OnExit(NObject.NField.Agent agent)
        { }

        /// <summary>
        /// Always null.
        /// </summary>
        public AgentObject.IState OnLeave(NObject.NField.Agent agent)
        {
            return null;
        }

        /// <summary>
        /// Keeps returning itself until Leave is set; then null makes the component's Update see a
        /// null state with Leave true and destroy the game object.
        /// </summary>
        public AgentObject.IState OnUpdate(NObject.NField.Agent agent)
        {
            if (agent.Leave)
            {
                // 제거
                return null;
            }

            return this;
        }
        #endregion
    }

    public class AgentComponent : NBase.ALogicObjectComponent2<NField.AgentObject>
    {
        // UnityEngine.Component
        #region UnityEngine.Monobehavior
        public override void Start()
        { }

        /// <summary>
        /// Skips the frame when the logic object, its game object, agent or state is missing.
        /// </summary>
        public override void Update()
        {
            // 게임오브젝트가 사라진 경우
            if (null == this.LogicObject || null == this.LogicObject.GameObject)
                return;

            // 객체가 사라진 경우
            if (null == this.LogicObject.Agent || null == this.LogicObject.State)
                return;

            // 다음 상태를 구함
            NObject.NField.AgentObject.IState nextState = this.LogicObject.State.OnUpdate(this.LogicObject.Agent);

            // Reference comparison: returning the same instance means no OnExit or OnEntry runs
            // this frame.
            if (nextState == this.LogicObject.State)
                return;

            // 상태 빠져 나감
            this.LogicObject.State.OnExit(this.LogicObject.Agent);

            // Cleared before the swap, so the next state's OnEntry always starts with a null
            // Context.
            this.LogicObject.Context = null;
            this.LogicObject.State = nextState;

            // A null next state destroys the game object if the agent is leaving. Otherwise it
            // parks the agent in DestroyWait and calls its OnEntry.
            if (null == this.LogicObject.State)
            {
                if (this.LogicObject.Agent.Leave)
                {
                    UnityEngine.Object.Destroy(this.LogicObject.GameObject);
                }
                else
                {
                    this.LogicObject.State = NObject.NField.DestroyWait.Instance;
                    this.LogicObject.State.OnEntry(this.LogicObject.Agent);
                }

                return;
            }

            this.LogicObject.State.OnEntry(this.LogicObject.Agent);
        }

        /// <summary>
        /// Runs OnExit for whatever state is current, then clears the agent's resources; a missing
        /// state skips only OnExit.
        /// </summary>
        public override void OnDestroy()
        {
            if (null == this.LogicObject || null == this.LogicObject.Agent)
                return;

            if (null != this.LogicObject.State)
                this.LogicObject.State.OnExit(this.LogicObject.Agent);

            this.LogicObject.Agent.ClearResource();
        }
        #endregion
    }

    /// <summary>
    /// Holds a reference to an Agent; nothing in this class sets it.
    /// </summary>
    public class PC : UnityEngine.MonoBehaviour
    {
        public Agent Agent { get; set; }
    }

    public class PCPet : UnityEngine.MonoBehaviour
    {
        public Agent Agent { get; set; }
    }
}
