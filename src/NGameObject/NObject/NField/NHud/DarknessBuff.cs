/*
 * Attaches a single darkness effect to an agent, tracked through agent.DarknessBuff. Create
 * returns null when the agent already has one. Otherwise the constructor combines a
 * DarknessBuffComponent named "DarknessBuff" onto the agent's resource. Destroy returns at once
 * when there is no buff; otherwise it unloads any loaded Resource, destroys the buff's GameObject
 * and clears the agent's slot.
 */
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    public class DarknessBuff : NBase.ALogicObject
    {
        public Agent Agent;
        public NBase.NObject.Resource.GameObject Resource;

        public DarknessBuff(Agent agent)
        {
            this.Agent = agent;

            NBase.ALogicObjectComponent2<DarknessBuff>.Combine<DarknessBuffComponent>(this.Agent.Resource, this, "DarknessBuff");
        }

        public static DarknessBuff Create(Agent agent)
        {
            if (agent.DarknessBuff != null)
            {
                return null;
            }

            agent.DarknessBuff = new DarknessBuff(agent);            
            return agent.DarknessBuff;
        }

        public static void Destroy(Agent agent)
        {
            if (agent.DarknessBuff == null)
            {
                return;
            }

            if (agent.DarknessBuff.Resource != null)
            {
                NBase.NProcess.NPerform.Resource.Unload(agent.DarknessBuff.Resource);
                agent.DarknessBuff.Resource = null;
            }

            GameObject.Destroy(agent.DarknessBuff.GameObject);
            agent.DarknessBuff = null;
        }
    }
}
