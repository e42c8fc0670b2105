/*
 * Declares GoldLeafShopBuyPopup as a public class with no members; nothing here opens or fills a
 * popup.
 */
namespace NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop
{
    using NGameProcess.NField.NFunction.NUI;
    using NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop;
    using UnityEngine;
    using NGameObject.NObject.NField.NControl;
    using NGameObject.NObject.NField;
    using NGameObject.NControl;

    public class GoldLeafShopBuyPopup
    {
    }
}
