/*
 * Forwards Unity trigger enter and exit on this collider to the dummy type strategy of the
 * attached agent. The strategy is looked up again for each event from the logic agent's dummy
 * flyweight. Events are dropped when the agent or its logic agent is missing, or when the dummy
 * type is not an IStrategy.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NMonoBehaviour
{
    /// <summary>
    /// Sits on a dummy's collider and hands what enters and leaves it to the dummy type.
    /// </summary>
    public class DummyTrigger : MonoBehaviour
    {
        public NGameObject.NObject.NField.Agent Agent;

        private NFunction.NStrategy.NDummyType.IStrategy Strategy
        {
            get
            {
                if (null == Agent || null == Agent.LogicAgent)
                    return null;
                // A Type that is not an IStrategy gives null, so that dummy ignores contacts.
                return Agent.LogicAgent.Property.Dummy.Flyweight.Type as NFunction.NStrategy.NDummyType.IStrategy;
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            var strategy = Strategy;
            if (null != strategy)
                strategy.OnTriggerEnter(Agent, other, this);
        }

        private void OnTriggerExit(Collider other)
        {
            var strategy = Strategy;
            if (null != strategy)
                strategy.OnTriggerExit(Agent, other);
        }
    }
}
