/*
 * System tutorial step contract executed with a single argument string.
 */
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        void Execute(string args);
    }
}
