/*
 * Declares the currencies a store purchase can use, and a flyweight strategy contract that reports
 * which of these currencies a strategy handles.
 */
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType
{
    public enum BuyType
    {
        Metho = 0x1,
        Cash = 0x2,
        GoldLeaf = 0x3,
        EventCoin = 0x4,
        Mureung = 0x5,
        Goldapple_Piece =0x6,
    }

    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        BuyType GetBuyType();
    }
}
