/*
 * Defines the currency kinds shown as title money, and the strategy contract that reads a balance
 * from a Title flyweight and handles the add-money icon.
 */
using Title = Logic.NTable.NFlyweight.NStore.Store.Flyweight.Title;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType
{
    /// <summary>
    /// This StoreType is separate from the control StoreType used in NStoreType; None is 0, then
    /// Meso is 1 and so on up to Goldapple_Piece at 6.
    /// </summary>
    public enum StoreType
    {
        None = 0,
        Meso,
        Goldleaf,
        MulungCoin,
        EventCoin,
        Cristal,
        Goldapple_Piece,
    }

    public interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        StoreType GetStoreType();

        long GetMoney(Title titleMoney);

        bool IsMoneyAddIconEnable();

        void MoneyAddIconEvent();
    }
}
