/*
 * Release handler for a buy button in the royal package popup. It reads the pressed element's key
 * from the shared UIBase Temp slot and looks that key up in the open popup's ItemInfoTree. It then
 * passes the item's product, purchase and local product data to PurchasePopup.Open.
 */
using UnityEngine;
using UIBase;

namespace NGameProcess
{
    namespace NStatic
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NRoyalPackagePopup
                {
                    public class Buy : NBase.NObject.IHandler
                    {
                        public Buy()
                        {
                        }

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
                            // Temp is a shared slot, so it must still hold the pressed item's key
                            // when OnUp runs. The key is cast to int for the ItemInfoTree lookup.
                            int key = (int)UIBase.NComponent.Static.Instance.Temp.Key;
                            NGameObject.NObject.NStatic.NControl.RoyalPackagePopup popup = NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup;
                            // If the popup or its Control no longer exists, for example because it
                            // closed before the release, the press ends without a purchase.
                            if (popup == null || popup.Control == null) return;
                            NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo itemInfo = null;
                            // TryGetValue leaves itemInfo null on a missing key, so an unknown key
                            // ends the press before any purchase popup opens.
                            popup.ItemInfoTree.TryGetValue(key, out itemInfo);
                            if (itemInfo == null) return;
                            NGameProcess.NStatic.NFunction.PurchasePopup.Open(itemInfo.product, itemInfo.purchase, itemInfo.localProduct);
                        }
                    }
                }
            }
        }
    }
}
