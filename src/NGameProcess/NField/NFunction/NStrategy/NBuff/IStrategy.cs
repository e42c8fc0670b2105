/*
 * Buff strategy contract: Add returns a bool result while Remove returns nothing, and both receive
 * the BuffManager together with the buff.
 */
using NGameObject.NObject.NField.NAgent;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NBuff
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        bool Add(BuffManager buffManager, BuffManager.Buff buff);

        void Remove(BuffManager buffManager, BuffManager.Buff buff);
    }
}
