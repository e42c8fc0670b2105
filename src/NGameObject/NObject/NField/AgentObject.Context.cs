namespace NGameObject.NObject.NField
{
    public partial class AgentObject
    {
        /// <summary>
        /// Data a state keeps for the time it is the agent's state; cleared on every state change.
        /// </summary>
        public interface IContext
        {
        }
    }
}
