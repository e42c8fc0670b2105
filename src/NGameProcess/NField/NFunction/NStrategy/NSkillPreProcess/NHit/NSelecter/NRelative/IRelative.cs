/*
 * Relative target filter: CanSelect decides, at a tick, whether an agent may select a given target
 * agent.
 */
using Logic.NFeature;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative
{
    public interface IRelative : Swift.Infra.NFlyweight.IStrategy
    {
        bool CanSelect(ulong tick, IAgent agent, IAgent target);
    }
}
