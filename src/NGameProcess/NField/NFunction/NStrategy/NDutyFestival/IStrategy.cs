/*
 * Duty festival strategy contract: GetNowDays returns a day count for a festival flyweight, and
 * SelectActiveTaskList works on the given task list and returns a bool.
 */
using Flyweight = Logic.NTable.NFlyweight.NDuty.Festival.Flyweight;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NDutyFestival
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        int GetNowDays(Flyweight festival);

        bool SelectActiveTaskList(Flyweight festival, List<Logic.NTable.NFlyweight.NDuty.Task.Flyweight> taskList);
    }
}
