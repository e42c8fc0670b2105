using NGameObject.NObject.NField;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    /// <summary>
    /// A monster: it starts in its init state, and touching it hurts the player.
    /// </summary>
    internal class Monster : DummyType
    {
        public override string Type { get { return "Monster"; } }

        protected override AgentObject.IState InitState { get { return NHandler.NAgent.NMonster.Static.Instance.Init; } }

        protected override ActorLayer.Data Layer(ActorLayer layer) { return layer.Monster.Dequeue(); }

        protected override bool Collide { get { return true; } }
    }
}
