using UnityEngine;

using Swift.Logic;
using Swift.Infra;
using Swift.Infra.NSpec;
using Swift.Infra.NFlyweight;
using Swift.Infra.NMomento;

using NBase.NSystem;
using NBase.NObject;
using NBase.NObject.Resource;
using NBase.NObject.NFlyweight;
using NGameObject.NObject.NFlyweight;

using NBase.NProcess;
using NBase.NProcess.NEvent;
using NBase.NObject.NBehaviour;
using NBase.NObject.NOperator;
using NGameObject.NObject;

namespace ClientLogic
{
    /// <summary>
    /// Manager whose lifecycle methods and Create have no body yet, so calling them has no effect.
    /// </summary>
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

        /// <summary>
        /// Position is accepted but not used.
        /// </summary>
        public void Create(string path, Vector3 position)
        {            
        }
    }
}
