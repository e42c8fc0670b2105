/*
 * A do-nothing state: entry and exit are empty, it never reports pending, and each update returns
 * itself, so it stays current.
 */
using NGameObject.NObject.NField;
using static NGameObject.NObject.NField.AgentObject;

namespace NGameProcess.NField.NHandler.NAgent.NTotem
{
    public class Idle : IState
    {
        public bool IsPending
        {
            get { return false; }
        }
        public void OnEntry(Agent agent) { }
        public void OnExit(Agent agent) { }
        /// <summary>
        /// Leaving yields null rather than a next state.
        /// </summary>
        public IState OnLeave(Agent agent) { return null; }
        public IState OnUpdate(Agent agent) { return this; }
    }
}
