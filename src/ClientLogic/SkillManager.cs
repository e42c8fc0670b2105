/*
 * Skill manager in the IManager lifecycle; Create takes an asset path and a world position, and
 * none of its methods act when called.
 */
using UnityEngine;

using Swift.Infra;
using Swift.Infra.NFlyweight;

using NBase.NObject;
using NBase.NObject.NFlyweight;

using NBase.NProcess;
using NGameObject.NObject;

namespace ClientLogic
{
    public class SkillManager : IManager
    {
        public SkillManager()
        {
        }

        public override void Initialize()
        {
        }

        public override void Terminate()
        {
        }

        public void Create(string path, Vector3 position)
        {            
        }
    }
}
