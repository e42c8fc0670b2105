using Logic.NFeature;
using NGameObject.NObject.NField;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    using Agent = NGameObject.NObject.NField.Agent;

    /// <summary>
    /// An NPC: it starts in its respawn state and then idles; a touch on its body contacts it.
    /// </summary>
    internal class NPC : DummyType
    {
        public override string Type { get { return "NPC"; } }

        protected override AgentObject.IState InitState { get { return NHandler.NAgent.NNpc.Static.Instance.Regen; } }

        protected override ActorLayer.Data Layer(ActorLayer layer) { return layer.GetNPC; }

        /// <summary>
        /// The NPC's select box over its body, named after its dummy: its tap (SelectAgent) contacts the NPC.
        /// </summary>
        public override Agent Build(IAgent agent)
        {
            Agent fieldAgent = base.Build(agent);
            GameObject box = new GameObject(agent.Property.Dummy.Flyweight.Code);
            box.transform.parent = fieldAgent.Resource.transform;
            box.AddComponent<BoxCollider>().size = new Vector3(60, 90, 0.0f);
            UIBase.NComponent.CUIButton button = box.AddComponent<UIBase.NComponent.CUIButton>();
            button.Handler = new NHandler.NControl.SelectAgent();
            button.SetReturnKey(fieldAgent);
            return fieldAgent;
        }
    }
}
