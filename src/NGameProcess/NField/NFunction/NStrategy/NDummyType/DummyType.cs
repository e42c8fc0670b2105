using Logic.NFeature;
using NGameObject.NObject.NField;
using NGameProcess.NField.NHandler.NMonoBehaviour;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    using Agent = NGameObject.NObject.NField.Agent;

    /// <summary>
    /// What the dummy types share: a field agent built on the state its type starts in, on its
    /// type's layer, paired with the logic agent both ways, with its body, and the dummy
    /// animation names (the base action's name, "Move" for any move, "Jump" in the air). Only
    /// types that collide keep track of the player touching them.
    /// </summary>
    internal abstract class DummyType : IStrategy
    {
        public abstract string Type { get; }

        /// <summary>
        /// The state a new agent of the type starts in.
        /// </summary>
        protected abstract AgentObject.IState InitState { get; }

        /// <summary>
        /// The drawing layer a new agent of the type takes from the field's layers.
        /// </summary>
        protected abstract ActorLayer.Data Layer(ActorLayer layer);

        /// <summary>
        /// Whether the player is hit by touching the dummy.
        /// </summary>
        protected virtual bool Collide { get { return false; } }

        public virtual Agent Build(IAgent agent)
        {
            Agent fieldAgent = new AgentObject(InitState).Agent;
            fieldAgent.Position.CaptureLayer(Layer(NGameObject.NObject.Static.Instance.Field.ActorLayer));
            fieldAgent.LogicAgent = agent;
            agent.Pair = fieldAgent;
            // Its body: the dummy's asset, placed where it stands on its terrain.
            NGameProcess.NCreature.Dummy.AddCreatureComponent(fieldAgent, fieldAgent.Resource.layer, 0);
            if (Collide)
            {
                // Its touch box, the actor's size from its feet up (deep enough to meet the
                // player's box on another layer), whose trigger hands the touch to the type.
                var actor = agent.Property.Actor.Flyweight;
                BoxCollider touch = fieldAgent.gameObject.AddComponent<BoxCollider>();
                touch.isTrigger = true;
                touch.size = new Vector3(actor.Width, actor.Height, 1000f);
                touch.center = new Vector3(0f, actor.Height / 2f, 0f);
                fieldAgent.gameObject.AddComponent<Rigidbody>();
                fieldAgent.gameObject.AddComponent<DummyTrigger>().Agent = fieldAgent;
            }
            return fieldAgent;
        }

        /// <summary>
        /// The player touching a colliding dummy is remembered; unless invincible it reports the
        /// collision at once, as the end of invincibility does for a dummy still touched.
        /// </summary>
        public void OnTriggerEnter(Agent dummyAgent, Collider other, DummyTrigger trigger)
        {
            Agent pc = NGameObject.NObject.Static.Instance.Field.PC;
            if (!Collide || null == pc || other.gameObject != pc.gameObject)
            {
                return;
            }

            pc.dicCollidedAgent[dummyAgent.LogicAgent.Handle] = dummyAgent;
            if (pc.Invincible.Active || null == Logic.Static.Entity.Channel)
            {
                return;
            }

            // Action type 6 is the vertical move, reported by its y; any other by x and facing.
            if (6 == pc.ActionNew.Stock.Base.Type)
            {
                Logic.NPerform.NGame.NWorld.CQ_CollideInVertical.Send((int)pc.ActionNew.Walker.Absolute.y, dummyAgent.LogicAgent.Handle, pc.LogicAgent.Handle);
            }
            else
            {
                Logic.NPerform.NGame.NWorld.CQ_CollideInHorizontal.Send((int)pc.ActionNew.Walker.Absolute.x, pc.ActionNew.Stock.Base.Direction, dummyAgent.LogicAgent.Handle, pc.LogicAgent.Handle);
            }
        }

        public void OnTriggerExit(Agent dummyAgent, Collider other)
        {
            Agent pc = NGameObject.NObject.Static.Instance.Field.PC;
            if (null != pc && other.gameObject == pc.gameObject)
            {
                pc.dicCollidedAgent.Remove(dummyAgent.LogicAgent.Handle);
            }
        }

        public void GetBaseAnimation(Agent agent, out string anim)
        {
            string name = agent.ActionNew.Stock.Base.Name;
            anim = ("MoveDirection" == name || "MoveTo" == name) ? "Move" : "Stand";
        }

        public void GetJumpAnimation(Agent agent, out string anim)
        {
            anim = "Jump";
        }

        public void GetAnimation(string typeName, out string anim)
        {
            anim = typeName;
        }

        /// <summary>
        /// Stand motion 0 is "Stand"; another motion n is "Stand" followed by n.
        /// </summary>
        public void GetStandAnimation(int motionIndex, out string anim)
        {
            anim = (0 == motionIndex) ? "Stand" : "Stand" + motionIndex;
        }
    }
}
