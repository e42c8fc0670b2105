using NGameObject.NObject.NField;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    /// <summary>
    /// A servant: like a pet, it only idles beside its master.
    /// </summary>
    internal class Servant : DummyType
    {
        public override string Type { get { return "Servant"; } }

        protected override AgentObject.IState InitState { get { return new NHandler.NAgent.NPet.Idle(); } }

        protected override ActorLayer.Data Layer(ActorLayer layer) { return layer.Servant.Dequeue(); }
    }
}
