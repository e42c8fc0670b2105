/*
 * Under key GoldLeaf_ClearFake, restores the shop list flyweight that StartFake saved in the
 * tutorial context, then refreshes the tab names of the open gold leaf shop.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGoldLeaf
{
    using Logic.NTable.NFlyweight.NShop;
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop;
    using System;

    public class ClearFake : IStrategy
    {
        public string Type
        {
            get
            {
                return "GoldLeaf_ClearFake";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if ((null != field.GoldLeafShop) && (null != field.GoldLeafShop.Control))
            {
                // Reads the Context that StartFake put on the active subject; the shop must still
                // be open for the restore to run.
                Context context = field.SystemTutorial.ActiveSubject.Context as Context;
                field.GoldLeafShop.Control.GoldLeaf.ShopListFlyweight = context.OriginalFlyweight;
                NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop.GoldLeafShop.SetTabName();
            }
        }
    }
}
