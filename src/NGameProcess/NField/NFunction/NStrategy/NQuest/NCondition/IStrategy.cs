/*
 * Quest condition strategy contract with one bool check over a quest task flyweight.
 */
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NCondition
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        bool CheckCondition(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight);
    }
}
