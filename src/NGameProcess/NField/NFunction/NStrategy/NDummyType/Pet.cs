/*
 * Pet dummy type: each agent starts in a new Idle state and takes the next entry dequeued from the
 * layer's Pet collection.
 */
using NGameObject.NObject.NField;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    /// <summary>
    /// A pet: it only idles.
    /// </summary>
    internal class Pet : DummyType
    {
        public override string Type { get { return "Pet"; } }

        protected override AgentObject.IState InitState { get { return new NHandler.NAgent.NPet.Idle(); } }

        protected override ActorLayer.Data Layer(ActorLayer layer) { return layer.Pet.Dequeue(); }
    }
}
