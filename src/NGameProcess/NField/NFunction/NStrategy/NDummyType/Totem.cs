using NGameObject.NObject.NField;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    /// <summary>
    /// A totem: it only idles where it was set.
    /// </summary>
    internal class Totem : DummyType
    {
        public override string Type { get { return "Totem"; } }

        protected override AgentObject.IState InitState { get { return new NHandler.NAgent.NTotem.Idle(); } }

        protected override ActorLayer.Data Layer(ActorLayer layer) { return layer.Totem.Dequeue(); }
    }
}
