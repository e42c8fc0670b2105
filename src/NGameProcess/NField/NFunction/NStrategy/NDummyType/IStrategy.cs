/*
 * Contract for dummy-agent strategies: Build produces an Agent from an IAgent, the trigger enter
 * and exit callbacks receive that dummy Agent and the Unity Collider, with enter also given the
 * DummyTrigger, and each Get...Animation method hands an animation name back through an out
 * parameter.
 */
using Logic.NFeature;
using NGameObject.NObject.NField;
using NGameProcess.NField.NHandler.NMonoBehaviour;
using Swift.Infra.NFlyweight;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NDummyType
{
    using Agent = NGameObject.NObject.NField.Agent;

    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        Agent Build(IAgent agent);

        void OnTriggerEnter(Agent dummyAgent, Collider other, DummyTrigger trigger);

        void OnTriggerExit(Agent dummyAgent, Collider other);

        void GetBaseAnimation(Agent agent, out string anim);
        
        void GetJumpAnimation(Agent agent, out string anim);

        void GetAnimation(string typeName, out string anim);

        void GetStandAnimation(int motionIndex, out string anim);
    }
}
