/*
 * Contract for beauty-shop type strategies working on a BeautyShop flyweight. Besides Initialize
 * and Restore, it sets the list from a flyweight and, for an entry chosen by order, returns its
 * individual cost and language name, plus a label and an equipped flag for the flyweight.
 */
using Flyweight = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NBeautyShop
{
    internal interface IType : Swift.Infra.NFlyweight.IStrategy
    {
        void Initialize();

        void Restore();

        void SetList(Flyweight flyweight);

        int GetIndividualCost(Flyweight flyweight, int order);

        string GetLanguageName(Flyweight flyweight, int order);

        string GetLabel(Flyweight flyweight);

        bool IsEquiped(Flyweight flyweight);
    }
}
