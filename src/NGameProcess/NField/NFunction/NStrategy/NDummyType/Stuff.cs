using NGameObject.NObject.NField;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    /// <summary>
    /// A dropped stuff: it starts in its init state.
    /// </summary>
    internal class Stuff : DummyType
    {
        public override string Type { get { return "Stuff"; } }

        protected override AgentObject.IState InitState { get { return NHandler.NAgent.NStuff.Static.Instance.Init; } }

        protected override ActorLayer.Data Layer(ActorLayer layer) { return layer.Stuff.Dequeue(); }
    }
}
