/*
 * Button handlers for the quick shop popup. Auction sends the auction open request and closes the
 * popup. Close closes it and re-enables the menu when CheckMemory allows. CosmeticShop opens the
 * beauty shop entry popup for a dummy found by its code.
 */
namespace NGameProcess.NField.NHandler.NControl.NQuickShopPopup
{
    public class Auction : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NGameProcess.NField.NFunction.Auction.OpenAuctionSend();
            NGameProcess.NField.NFunction.QuickShopPopup.Close();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuickShopPopup
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NFunction.QuickShopPopup.Close();

            if (NFunction.NUI.Menu.CheckMemory())
                NFunction.NUI.Menu.Enable();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuickShopPopup
{
    public class CosmeticShop : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            // In an instance world the beauty shop is refused with a notice, and the quick shop
            // stays open.
            bool isInstance = NFunction.World.IsInstance(Logic.Static.Entity.User.Property.World.Flyweight);
            if (isInstance)
            {
                NFunction.NUI.SystemMessage.Notify("BeautyShop_UnavailableWorld");
                return;
            }

            // The dummy is looked up by its code string and passed to OpenEnterPopup with true;
            // the quick shop closes only after that call.
            Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyBinary = Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode("BeautyShop_Denma_Warp");
            NFunction.BeautyShop.OpenEnterPopup(dummyBinary, true);
            NFunction.QuickShopPopup.Close();
        }
    }
}
