using NGameObject.NObject.NField;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    /// <summary>
    /// An NPC: it starts in its respawn state and then idles.
    /// </summary>
    internal class NPC : DummyType
    {
        public override string Type { get { return "NPC"; } }

        protected override AgentObject.IState InitState { get { return NHandler.NAgent.NNpc.Static.Instance.Regen; } }

        protected override ActorLayer.Data Layer(ActorLayer layer) { return layer.GetNPC; }
    }
}
