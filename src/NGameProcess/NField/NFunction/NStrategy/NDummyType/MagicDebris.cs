using NGameObject.NObject.NField;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    /// <summary>
    /// Magic debris: like a totem, it only stays where it was made.
    /// </summary>
    internal class MagicDebris : DummyType
    {
        public override string Type { get { return "MagicDebris"; } }

        protected override AgentObject.IState InitState { get { return new NHandler.NAgent.NTotem.Idle(); } }

        protected override ActorLayer.Data Layer(ActorLayer layer) { return layer.MagicDebris.Dequeue(); }
    }
}
