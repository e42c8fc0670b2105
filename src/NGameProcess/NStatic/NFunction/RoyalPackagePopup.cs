/*
 * Builds the royal package purchase popup and keeps a main menu icon in step with whether a valid
 * royal package offer exists. Update is the entry point. It selects the royal package products
 * active at the server's local time and checks each one's purchase record, store product and
 * slash-separated description. It collects them into a dictionary keyed by product slot, then
 * either refreshes a popup that is already open or opens a new one. Open starts an async load, and
 * its two callbacks, LoadComplete and LoadCompleteBackground, each check whether the other's
 * result is already present, so the background gets applied whichever finishes first. Every method
 * reads and writes the popup object held on the shared static instance, and Close frees both the
 * texture and the loaded popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Swift.Infra;
using Logic.NTable.NDynamic;
using NGameObject;
using NGameObject.NObject.NStatic;
using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
using NGameProcess.NStatic.NHandler.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NStatic.NControl;
using Logic.NTable;
using ESort = Logic.NTable.NDynamic.EventPackage.ESort;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Logic.NPerform.NGame.NEvent;
using NBase;
using NGameObject.NPurchase;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    public class RoyalPackagePopup
    {
        /// <summary>
        /// If a popup already exists, the new layout and items are swapped in and redrawn. The
        /// background is not reloaded, so backgroundTexture is ignored on that path.
        /// </summary>
        public static void Open(global::ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight backgroundTexture, int layout, Dictionary<int, global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo> itemInfoTree)
        {
            if (global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup != null)
            {
                global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup.Layout = layout;
                global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup.ItemInfoTree = itemInfoTree;
                Refresh();
                return;
            }

            // LoadComplete asserts that the object it receives is the one stored here, so it must
            // run after this assignment. Layout and ItemInfoTree are set right after, ready for
            // the Refresh call inside that callback.
            global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup = Loader<global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup>.Load(LoadComplete);
            global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup.Layout = layout;
            global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup.ItemInfoTree = itemInfoTree;
            // Android, or a texture entry with no iOS asset, loads the default asset; every other
            // platform loads the iOS asset.
            if (global::UnityEngine.Application.platform == global::UnityEngine.RuntimePlatform.Android || backgroundTexture.AssetFlyweight_iOS == null)
            {
                global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup.BackgroundImage = global::NBase.NProcess.NPerform.Resource.AsyncLoadTexture(backgroundTexture.AssetFlyweight, null, LoadCompleteBackground, null, 200U);
            }
            else
            {
                global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup.BackgroundImage = global::NBase.NProcess.NPerform.Resource.AsyncLoadTexture(backgroundTexture.AssetFlyweight_iOS, null, LoadCompleteBackground, null, 200U);
            }

            // Saves today's day of year in server local time. Update compares it on later calls so
            // the popup opens by itself at most once a day; for example, a saved 45 blocks
            // auto-opening until the day of year changes.
            NBase.PlayerPrefs.SetString("RoyalPackagePopup", global::Swift.Infra.Clock.Static.ServerTime.LocalTime().DayOfYear.ToString());
        }

        /// <summary>
        /// Runs when the popup prefab has loaded. It enables the control, wires the close button,
        /// applies the background if the texture is already there, binds the products, and then
        /// passes the control and its close button to CombinedPackagePopup.AttachControl.
        /// </summary>
        private static void LoadComplete(global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup objectControl)
        {
            Trace.Assert(objectControl == global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup);
            global::NGameObject.NControl.RoyalPackagePopup control = objectControl.Control;
            control.Enable(true);
            control.CloseButton.Handler = new global::NGameProcess.NStatic.NHandler.NControl.NRoyalPackagePopup.Close();

            // The texture load may still be running at this point; in that case
            // LoadCompleteBackground applies the texture when it arrives.
            if (null != objectControl.BackgroundImage.Value)
            {
                control.Background.SetTexture(objectControl.BackgroundImage.Value, true);
            }

            Refresh();

            NGameProcess.NStatic.NFunction.CombinedPackagePopup.AttachControl(control, control.CloseButton);
        }

        /// <summary>
        /// Texture load callback. If the popup was closed in the meantime, the resource is unloaded
        /// here rather than left loaded. If the control hasn't loaded yet, nothing is set, and
        /// LoadComplete later reads the texture from BackgroundImage.
        /// </summary>
        private static void LoadCompleteBackground(global::NBase.NObject.Resource.Texture resource)
        {
            global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup control = NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup;
            if (control == null)
            {
                global::NBase.NProcess.NPerform.Resource.Unload(resource);
                return;
            }

            if (null != control.Control)
            {
                control.Control.Background.SetTexture(resource.Value, true);
            }
        }

        /// <summary>
        /// Does nothing when no popup exists, so Update can call it on every failure path whether
        /// or not anything is open.
        /// </summary>
        public static void Close()
        {
            if (global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup == null)
            {
                return;
            }

            // The background is unloaded before the popup object, and the reference is cleared so
            // a second Close does not unload it again.
            if (global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup.BackgroundImage != null)
            {
                global::NBase.NProcess.NPerform.Resource.Unload(global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup.BackgroundImage);
                global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup.BackgroundImage = null;
            }

            Loader<global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup>.Unload(NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup);
            // Clearing the static reference makes the next Open do a fresh load, and makes a late
            // texture callback unload its result.
            NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup = null;
        }

        /// <summary>
        /// Shows or hides the royal package menu entry. The call is ignored until the main
        /// interface control exists and the tutorial is finished, so before then the icon keeps
        /// whatever state it had.
        /// </summary>
        public static void SetMenuIcon(bool active)
        {
            if (NGameObject.NObject.Static.Instance.Field == null || NGameObject.NObject.Static.Instance.Field.MainInterface == null || null == NGameObject.NObject.Static.Instance.Field.MainInterface.Control)
            {
                return;
            }

            if (!NGameObject.NObject.Static.Instance.Field.TutorialManager.IsFinish)
            {
                return;
            }

            global::NGameObject.NControl.NMainInterface.NMenuGroup.Menu menu = global::NGameObject.NObject.Static.Instance.Field.MainInterface.Control.MenuContainer.RoyalPackagePopupMenu;
            // Skips SetActive when the object's state in the hierarchy already matches the
            // request.
            if (active == menu.gameObject.activeInHierarchy)
            {
                return;
            }

            menu.gameObject.SetActive(active);
        }

        /// <summary>
        /// Applies Layout and ItemInfoTree to the loaded control. Only the chosen layout is shown,
        /// it gets a regulation handler, and each slot that has an item gets a buy handler. Returns
        /// without doing anything until the control has loaded, which is why LoadComplete calls it
        /// again.
        /// </summary>
        public static void Refresh()
        {
            global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup objectControl = NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup;
            if (objectControl == null || null == objectControl.Control)
            {
                return;
            }

            global::NGameObject.NControl.RoyalPackagePopup control = objectControl.Control;
            // A layout index outside the prefab's layout array closes the popup; for example,
            // Layout 3 with three layouts (0 to 2) closes it.
            if (objectControl.Layout >= control.LayoutArray.Length)
            {
                RoyalPackagePopup.Close();
                return;
            }

            global::NGameObject.NControl.NRoyalPackagePopup.RoyalPackagePopupLayout controlLayout = control.LayoutArray[objectControl.Layout];
            // More items than the layout has product slots also closes the popup.
            if (objectControl.ItemInfoTree.Count > controlLayout.Products.Length)
            {
                RoyalPackagePopup.Close();
                return;
            }

            // The chosen layout is activated and every other layout in the array is hidden.
            global::System.Collections.IEnumerator iterLayout = control.LayoutArray.GetEnumerator();
            while (iterLayout.MoveNext())
            {
                global::NGameObject.NControl.NRoyalPackagePopup.RoyalPackagePopupLayout value = iterLayout.Current as global::NGameObject.NControl.NRoyalPackagePopup.RoyalPackagePopupLayout;
                if (controlLayout == value)
                {
                    value.gameObject.SetActive(true);
                }
                else
                {
                    value.gameObject.SetActive(false);
                }
            }


            // The regulation handler is created once per layout and kept across later refreshes.
            if (controlLayout.ResolutionButton.Handler == null)
            {
                controlLayout.ResolutionButton.Handler = new global::NGameProcess.NStatic.NHandler.NControl.NRoyalPackagePopup.Regulation();
            }

            Dictionary<int, global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo>.Enumerator iter = objectControl.ItemInfoTree.GetEnumerator();
            while (iter.MoveNext())
            {
                KeyValuePair<int, global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo> kvp = iter.Current;
                int itemOffset = kvp.Key;
                global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo itemInfo = kvp.Value;

                // Keys come from the slot number in each product's description, so a key can
                // exceed the slot count even when the item count fits. For example, keys 0 and 5
                // with three slots pass the count check, but key 5 closes the popup here.
                if (itemOffset >= controlLayout.Products.Length)
                {
                    RoyalPackagePopup.Close();
                    return;
                }

                global::NGameObject.NControl.NRoyalPackagePopup.RoyalPackagePopupProduct itemButton = controlLayout.Products[itemOffset];
                itemButton.BuyButton.Handler = new global::NGameProcess.NStatic.NHandler.NControl.NRoyalPackagePopup.Buy();
                // The slot key is stored on the button as its return key; it is what tells one
                // slot's Buy handler apart from another's.
                itemButton.BuyButton.SetReturnKey(itemOffset);
            }
        }

        /// <summary>
        /// Recomputes the offer from the event tables and then hides everything, refreshes the open
        /// popup, or opens it. Any single invalid product cancels the whole offer: the popup closes
        /// and the menu icon hides. forceOpenPopup skips both the once-a-day check and the
        /// town-only rule.
        /// </summary>
        public static void Update(bool forceOpenPopup = false)
        {
            global::NGameObject.NObject.Field ngolbuilField = NGameObject.NObject.Static.Instance.Field;
            if (null != ngolbuilField)
            {
                // A field-level lock on package updates hides both the popup and the icon.
                if (ngolbuilField.IsLockPackageUpdate == true)
                {
                    RoyalPackagePopup.Close();
                    RoyalPackagePopup.SetMenuIcon(false);
                    return;
                }
            }

            // With no field, only the popup is closed; SetMenuIcon would return early without a
            // field anyway.
            if (NGameObject.NObject.Static.Instance.Field == null)
            {
                Close();
                return;
            }

            if (!NGameObject.NObject.Static.Instance.Field.TutorialManager.IsFinish)
            {
                Close();
                RoyalPackagePopup.SetMenuIcon(false);
                return;
            }
            List<Product> productList = new List<Product>();
            // Fills productList with the royal package products that match the server's local
            // time.
            global::Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.SelectProduct(Swift.Infra.Clock.Static.ServerTime.LocalTime(), ESort.RoyalPackage, productList);
            if (0 >= productList.Count)
            {
                Close();
                RoyalPackagePopup.SetMenuIcon(false);
                return;
            }

            global::ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight backgroundTexture = null;
            int layout = -1;
            Dictionary<int, global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo> itemInfoTree = new Dictionary<int, global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo>();
            List<Product>.Enumerator iter = productList.GetEnumerator();
            while (iter.MoveNext())
            {
                global::Logic.NTable.NDynamic.EventPackage.Product product = iter.Current;

                // Each product needs a purchase record for its package, and a localized store
                // product for that purchase's code.
                global::Logic.NTable.NDynamic.Purchase purchase = global::Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Search(product.Package);
                if (purchase == null)
                {
                    Close();
                    RoyalPackagePopup.SetMenuIcon(false);
                    return;
                }

                global::NGameObject.NPurchase.LocalizedProduct localProduct = NGameObject.NPurchase.Static.Instance.Market.GetLocalProduct(purchase.Code);
                if (localProduct == null)
                {
                    Close();
                    RoyalPackagePopup.SetMenuIcon(false);
                    return;
                }

                // The description is read as background texture code, then slot number, then
                // layout index. For example, "bg_a/1/0" means texture bg_a, slot 1, layout 0; any
                // fields after the third are ignored.
                string[] strPopupInfo = product.Description.Split('/');
                if (3 > strPopupInfo.Length)
                {
                    Close();
                    RoyalPackagePopup.SetMenuIcon(false);
                    return;
                }

                // The background comes from the first product only; the first field of later
                // products is never read.
                if (backgroundTexture == null)
                {
                    backgroundTexture = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode(strPopupInfo[0]);
                    if (backgroundTexture == null)
                    {
                        Close();
                        RoyalPackagePopup.SetMenuIcon(false);
                    }
                }

                int productOffset = 0;
                if (false == int.TryParse(strPopupInfo[1], out productOffset))
                {
                    Close();
                    RoyalPackagePopup.SetMenuIcon(false);
                    return;
                }

                // Two products that name the same slot cancel the offer.
                if (itemInfoTree.ContainsKey(productOffset))
                {
                    Close();
                    RoyalPackagePopup.SetMenuIcon(false);
                    return;
                }

                // Layout is read from the first product that reaches this point and ignored for
                // later ones. If the parsed value is negative, layout stays below zero, so the
                // next product parses its own field again; if layout is still negative at the end,
                // the final check closes the popup.
                if (0 > layout)
                {
                    if (false == int.TryParse(strPopupInfo[2], out layout))
                    {
                        Close();
                        RoyalPackagePopup.SetMenuIcon(false);
                        return;
                    }
                }

                global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo itemInfo = new global::NGameObject.NObject.NStatic.NControl.RoyalPackagePopup.ItemInfo();
                itemInfo.purchase = purchase;
                itemInfo.product = product;
                itemInfo.localProduct = localProduct;
                itemInfo.productOffset = productOffset;
                itemInfoTree.Add(productOffset, itemInfo);
            }

            // Final guard: the offer needs a texture, a non-negative layout and at least one item.
            if (backgroundTexture == null || 0 > layout || 0 >= itemInfoTree.Count)
            {
                Close();
                RoyalPackagePopup.SetMenuIcon(false);
                return;
            }

            SetMenuIcon(true);

            // An open popup only gets the new items and a redraw; its layout and background stay
            // as they were when it was first opened.
            if (global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup != null)
            {
                global::NGameObject.NObject.NStatic.Static.Instance.RoyalPackagePopup.ItemInfoTree = itemInfoTree;
                Refresh();
                return;
            }

            // The day of year saved by Open, if it matches today's, stops the auto-open. A missing
            // or unparsable value lets it through.
            if (!forceOpenPopup)
            {
                string strDay = NBase.PlayerPrefs.GetString("RoyalPackagePopup");
                int oldDay = 0;
                if (int.TryParse(strDay, out oldDay))
                {
                    if (oldDay == global::Swift.Infra.Clock.Static.ServerTime.LocalTime().DayOfYear)
                    {
                        return;
                    }
                }
            }
            // The popup opens by itself only in a town world; a forced open works in any world as
            // long as a field exists.
            if (NGameObject.NObject.Static.Instance.Field != null)
            {
                if (NGameObject.NObject.Static.Instance.Field.World.Flyweight.Town || forceOpenPopup)
                {
                    Open(backgroundTexture, layout, itemInfoTree);
                }
            }
        }
    }
}
