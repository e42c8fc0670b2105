/*
 * Under key GoldLeaf_StartFake, swaps the open gold leaf shop's list for the one whose code is
 * args. It saves the original in a new tutorial Context for ClearFake.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGoldLeaf
{
    using Logic.NTable.NFlyweight.NShop;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop;
    using System;

    public class StartFake : IStrategy
    {
        public string Type
        {
            get
            {
                return "GoldLeaf_StartFake";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if ((null != field.GoldLeafShop) && (null != field.GoldLeafShop.Control))
            {
                // An unknown code finds no flyweight, and then nothing changes.
                ShopList.Flyweight searchCode = ShopList.Static.Instance.Container.SearchCode(args);
                if (null != searchCode)
                {
                    Context context = new Context();
                    // Saved before the swap so ClearFake can put the original back.
                    context.OriginalFlyweight = field.GoldLeafShop.Control.GoldLeaf.ShopListFlyweight;
                    field.SystemTutorial.ActiveSubject.Context = context;
                    field.GoldLeafShop.Control.GoldLeaf.ShopListFlyweight = searchCode;
                    // Tab names are refreshed after the swap so they follow the new list.
                    NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop.GoldLeafShop.SetTabName();
                }
            }
        }
    }
}
