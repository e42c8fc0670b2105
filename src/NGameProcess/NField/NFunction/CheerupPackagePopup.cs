/*
 * Shows a purchase popup for an event package product when the field holds a pending killer dummy.
 * Update takes the KillerDummy from the field's CheerupPackage and gets the cheerup-package
 * products for the current server local time. It skips products that are at their count limit or
 * have malformed descriptions, then opens the first whose description code matches the dummy. Open
 * closes any open popup, starts loading a new one and stores the product and image names on it.
 * LoadComplete later enables the control, attaches the Close and Buy handlers and applies those
 * stored names as sprites.
 */
namespace NGameProcess.NField.NFunction
{
    using System.Collections.Generic;
    using Swift.Infra;
    using Logic.NTable.NDynamic;

    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NHandler.NControl.NCheerupPackagePopup;

    using NGameObject.NObject;
    using NObject = NGameObject.NObject;
    using NGameObject.NObject.NField.NControl;

    using NGameProcess.NStatic.NFunction;

    /// <summary>
    /// CheerupPackagePopup
    /// </summary>
    public static class CheerupPackagePopup
    {
        #region function

        public static void Open(global::Logic.NTable.NDynamic.EventPackage.Product product, string portraitImage, string productImage, string descriptionImage)
        {
            NObject.Field field = NObject.Static.Instance.Field;

            // close
            if (null != field.CheerupPackagePopup)
            {
                // Unloads and clears the previous popup so the new one takes over the single field
                // slot.
                Close();
            }

            // load
            field.CheerupPackagePopup = Loader<global::NGameObject.NObject.NField.NControl.CheerupPackagePopup>.Load(LoadComplete);

            // initialize
            field.CheerupPackagePopup.Product = product;
            // The image names are kept on the loaded object because LoadComplete reads them from
            // there when setting sprites.
            field.CheerupPackagePopup.PortraitImage = portraitImage;
            field.CheerupPackagePopup.ProductImage = productImage;
            field.CheerupPackagePopup.DescriptionImage = descriptionImage;
        }

        /// <summary>
        /// Loader callback; the assert checks that the loaded object is the one Open stored in the
        /// field.
        /// </summary>
        private static void LoadComplete(global::NGameObject.NObject.NField.NControl.CheerupPackagePopup objectControl)
        {
            // trace
            Trace.Assert(objectControl == NObject.Static.Instance.Field.CheerupPackagePopup);

            // cache
            global::NGameObject.NControl.CheerupPackagePopup control = objectControl.Control;

            // enable
            control.Enable(true);

            // handler
            control.CloseButton.Handler = new global::NGameProcess.NField.NHandler.NControl.NCheerupPackagePopup.Close();
            control.BuyButton.Handler = new global::NGameProcess.NField.NHandler.NControl.NCheerupPackagePopup.Buy();

            // initialize UI
            control.Portrait.SetSprite(objectControl.PortraitImage, true);
            control.Product.SetSprite(objectControl.ProductImage, true);
            control.Description.SetSprite(objectControl.DescriptionImage, true);
        }

        public static void Close()
        {
            if (null == NObject.Static.Instance.Field.CheerupPackagePopup)
            {
                // With no popup open this returns early, so calling Close twice is harmless.
                return;
            }

            // unload
            Loader<global::NGameObject.NObject.NField.NControl.CheerupPackagePopup>.Unload(NObject.Static.Instance.Field.CheerupPackagePopup);
            // Clearing the reference lets Open and Close tell that no popup is held.
            NObject.Static.Instance.Field.CheerupPackagePopup = null;
        }

        public static void Update()
        {
            if (null == NObject.Static.Instance.Field)
            {
                return;
            }

            global::Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = NObject.Static.Instance.Field.CheerupPackage.KillerDummy;
            if (null == dummy)
            {
                return;
            }
            // The dummy is consumed before the search, so if no product matches, the same dummy is
            // not tried again on the next Update.
            NObject.Static.Instance.Field.CheerupPackage.KillerDummy = null;

            // product
            List<global::Logic.NTable.NDynamic.EventPackage.Product> productList = new List<global::Logic.NTable.NDynamic.EventPackage.Product>();
            Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.SelectProduct(Swift.Infra.Clock.Static.ServerTime.LocalTime(), global::Logic.NTable.NDynamic.EventPackage.ESort.CheerupPackage, productList);

            foreach (global::Logic.NTable.NDynamic.EventPackage.Product iterator in productList)
            {
                // limit
                if (false == iterator.Package.CountLimit.IsNull)
                {
                    int currentCount = 0;
                    // Products whose current count cannot be read are skipped.
                    if (false == NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit(iterator.Package.CountLimit, out currentCount))
                    {
                        continue;
                    }

                    // A product with a limit of 3 and a current count of 3 is skipped, so sold-out
                    // packages never open.
                    if (currentCount >= iterator.Package.CountLimit.Count)
                    {
                        continue;
                    }
                }

                // split
                string[] param = iterator.Description.Split('/');
                // The description needs at least four slash-separated parts: code, portrait image,
                // product image and description image. For example, "X/P/Q/D" gives four, and any
                // extra parts are ignored.
                if (4 > param.Length)
                {
                    continue;
                }

                // compare
                if (dummy.Code != param[0])
                {
                    continue;
                }

                // open
                CheerupPackagePopup.Open(iterator, param[1], param[2], param[3]);

                // end
                break;
            }
        }

        #endregion
    }
}
