/*
 * Active quest task strategy contract: CanTalk, CanRemote and CanSelf each answer for a task
 * flyweight, and Update takes a field agent together with the task.
 */
using BinaryFlyweight = Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight;
using NGameObject.NObject.NField;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NQuest.NActive
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        /// <summary>
        /// The first parameter is the same quest task BinaryFlyweight that the alias names in the
        /// other members; the second is a dummy flyweight.
        /// </summary>
        bool CanTalk(Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskFlyweight, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight);

        bool CanRemote(BinaryFlyweight taskFlyweight);

        bool CanSelf(BinaryFlyweight taskFlyweight);

        void Update(NGameObject.NObject.NField.Agent agent, BinaryFlyweight taskFlyweight);
    }
}
