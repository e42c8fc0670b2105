using Logic.NFeature;
using NGameObject.NObject.NField;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    using Agent = NGameObject.NObject.NField.Agent;

    /// <summary>
    /// An NPC: it starts in its respawn state and then idles. Its body is touched through a box
    /// named after its dummy, whose button contacts it.
    /// </summary>
    internal class NPC : DummyType, IStrategy
    {
        public override string Type { get { return "NPC"; } }

        protected override AgentObject.IState InitState { get { return NHandler.NAgent.NNpc.Static.Instance.Regen; } }

        protected override ActorLayer.Data Layer(ActorLayer layer) { return layer.GetNPC; }

        public new Agent Build(IAgent agent)
        {
            Agent fieldAgent = base.Build(agent);
            GameObject touch = new GameObject(agent.Property.Dummy.Flyweight.Code);
            touch.transform.parent = fieldAgent.Resource.transform;
            touch.transform.localPosition = new Vector3(0.0f, 50.0f, 0.0f);
            touch.AddComponent<BoxCollider>().size = new Vector3(60.0f, 100.0f, 0.0f);
            UIBase.NComponent.CUIButton button = touch.AddComponent<UIBase.NComponent.CUIButton>();
            button.Handler = new NHandler.NControl.SelectAgent();
            button.SetReturnKey(fieldAgent);
            return fieldAgent;
        }
    }
}
