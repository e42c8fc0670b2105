/*
 * Holds the fever-buff popup's button handlers. Buy checks that the popup is loaded, that the
 * selected row is buyable and that bag money covers its price before sending a purchase.
 * BuyCrystal opens the crystal charge screen, and BuyMetho only shows a notice. Close unloads the
 * popup and clears the field's reference. Use sends a use request while fever points remain.
 */
using System;
using ClientLogic.Table.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NMessage;
using NBase;
using NGameObject;
using NGameObject.NControl.NFeverBuff;
using NGameObject.NControl.NItemInfoPopup;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NItemPopup;
using NGameProcess.NField.NFunction.NUI;
using UIBase.NComponent;
using UnityEngine;
using NObject = NGameObject.NObject;
using FeverBuff = NGameObject.NObject.NField.NControl.FeverBuff;

namespace NGameProcess.NField.NHandler.NControl.NFeverBuff
{
    /// <summary>
    /// Buys the fever-buff row whose FeverBuffListItem the UI placed in Temp.Key.
    /// </summary>
    class Buy : NBase.NObject.IHandler
    {
        public void OnDown()
        {

        }

        public void OnLongDown()
        {

        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            FeverBuff feverBuff = NObject.Static.Instance.Field.FeverBuff;
            // Close sets Field.FeverBuff to null, so a release arriving after that is ignored
            // here.
            if (null == feverBuff) {
                return;
            }

            FeverBuffListItem feverBuffListItem = UIBase.NComponent.Static.Instance.Temp.Key as FeverBuffListItem;
            if (false == feverBuffListItem.isBuy) {
                return;
            }

            // Money must be at least the row's price. With 900 in the bag and a price of 1000, the
            // lack-of-money message shows and nothing is sent; with exactly 1000, the request goes
            // out.
            if (Logic.Static.Entity.User.Bag.Money < feverBuffListItem.Flyweight.Money.Value) {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("SystemMsg_LackMoney");
                return;
            }

            // Only the row's table index is sent; the price check above is made against local bag
            // data.
            Logic.NPerform.NGame.NWorld.QA_BuyFeverBuff.Send(feverBuffListItem.Flyweight.Index.Value);
        }
    }

    class BuyCrystal : NBase.NObject.IHandler
    {
        public void OnDown()
        {

        }

        public void OnLongDown()
        {

        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameProcess.NStatic.NFunction.CristalCharge.Open();
        }
    }

    /// <summary>
    /// Shows a fixed notice under the message type found by the code "Manage"; it sends no request.
    /// </summary>
    class BuyMetho : NBase.NObject.IHandler
    {
        public void OnDown()
        {

        }

        public void OnLongDown()
        {

        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            MessageType.Flyweight flyweight = MessageType.Static.Instance.Container.SearchCode("Manage");
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("준비중입니다.", flyweight);
        }
    }

    class Close : NBase.NObject.IHandler
    {
        public void OnDown()
        {

        }

        public void OnLongDown()
        {

        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            FeverBuff feverBuff = NObject.Static.Instance.Field.FeverBuff;

            NGameProcess.NField.NFunction.NResource.NUI.Loader<FeverBuff>.Unload(feverBuff);
            // Clearing the reference after Unload is what makes later Buy releases stop at the
            // null check.
            NObject.Static.Instance.Field.FeverBuff = null;
        }
    }

    class Use : NBase.NObject.IHandler
    {
        public void OnDown()
        {

        }

        public void OnLongDown()
        {

        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // The request is sent only when Point is above zero; zero or a negative value returns
            // here.
            if (0 >= Logic.Static.Entity.User.FeverBuff.Point) {
                return;
            }

            Logic.NPerform.NGame.NWorld.QA_UseFeverBuff.Send();
        }
    }
}
