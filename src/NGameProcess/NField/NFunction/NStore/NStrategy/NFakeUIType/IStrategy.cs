/*
 * Lists the fake UI kinds and the strategy contract that reports its kind and draws itself without
 * arguments.
 */
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NFakeUIType
{
    public enum FakeUIType
    {
        CristalPuchase = 1,
        EquipGacha,
    }

    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        FakeUIType GetFakeUIType();

        void Draw();
    }
}
