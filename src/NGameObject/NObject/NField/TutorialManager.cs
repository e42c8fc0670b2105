/*
 * Tracks one tutorial session for the field. Open creates a "Tutorial" game object under the game
 * entity, adds a MonoBehaviour to it, and marks the session open and not finished. Close destroys
 * that object, drops the quest cache, the state list and the current state, and marks the session
 * closed and finished. SetFinish can mark a session finished while it is still open. The behaviour
 * lives in IState implementations, which the manager only stores in State and StateList.
 */
using system = System;

namespace NGameObject.NObject.NField
{
    public class TutorialManager
    {
        UnityEngine.GameObject gameObject;
        UnityEngine.MonoBehaviour monoBehaviour;
        bool open = false;
        bool finish = false;
        system::Collections.Generic.List<IState> stateList = new system::Collections.Generic.List<IState>();

        public TutorialManager()
        {
        }

        public IState State { get; set; }
		public system::Collections.Generic.List<IState> StateList { get { return this.stateList; } }
        public UnityEngine.GameObject GameObject { get { return this.gameObject; } }
        public UnityEngine.MonoBehaviour MonoBehaviour { get { return this.monoBehaviour; } }
        public TQuestCache QuestCache { get; set; }
        public bool IsOpen { get { return this.open; } }
        public bool IsFinish { get { return this.finish; } }
        public bool MainInterfaceShow { get; set; }

        public void Open()
        {
            // Open asserts that no earlier object is still held, so Close has to run before
            // opening again.
            Swift.Infra.Trace.Assert(null == this.gameObject);
            Swift.Infra.Trace.Assert(null == this.monoBehaviour);

            this.gameObject = new UnityEngine.GameObject("Tutorial");
            // Parenting under the game entity means destroying that entity also destroys this
            // tutorial object.
            this.gameObject.transform.parent = Static.Instance.Field.Window.Form.GameEntity.GameObject.transform;
            this.monoBehaviour = this.gameObject.AddComponent<UnityEngine.MonoBehaviour>();
            this.QuestCache = null;

            this.open = true;
            this.finish = false;
        }

        public void Close()
        {
            // UnityEngine.Object.Destroy removes the object at the end of the frame, but the
            // references here are cleared at once.
            UnityEngine.Object.Destroy(this.gameObject);
            this.gameObject = null;
            this.monoBehaviour = null;
            this.QuestCache = null;
            this.StateList.Clear();
            this.State = null;

            this.open = false;
            this.finish = true;
        }

        public void SetFinish()
        {
            this.finish = true;
        }

        /// <summary>
        /// Plain holder with public fields. eType separates Self entries from Passive ones, and
        /// passiveOffset and passivePrevCount are only stored here.
        /// </summary>
        public class TQuestCache
        {
            public eType type;
            public IState state;
            public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight;
            public byte passiveOffset;
            public int passivePrevCount;

            public enum eType
            {
                Self,
                Passive,
            }

            public TQuestCache()
            {
            }
        }

        public interface IState
        {
            bool IsActive();
            bool IsComplete();

            void OnEntry();
            void OnExit();
            void OnUpdate();
            void OnWait();

            void OnSelectNext(ClientLogic.Table.NXml.Quest.Task.Page page);
            void OnSelectRefuse(ClientLogic.Table.NXml.Quest.Task.Page page);
            void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page);
            void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page);
            void OnContactNPC();
            void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight);
        }
    }
}
