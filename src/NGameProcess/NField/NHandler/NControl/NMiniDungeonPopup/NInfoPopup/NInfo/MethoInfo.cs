/*
 * Opens the bag popup that shows the player's current money next to the bag limit for this
 * currency. OnUp loads the popup through Loader and stores the returned object on Field, and that
 * stored object also guards against a second open. A LoadComplete overload then enables the
 * control, wires its confirm button to the bag popup's Close handler, and writes both amounts
 * formatted by FormatMoneyType.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;
using NGameObject.NResource;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NInfo
{
    public class MethoInfo : IHandler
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
            global::NGameObject.NObject.Field field = Static.Instance.Field;
            // A non-null BagMethoPopup means a popup is already loading or open, so a repeated tap
            // is ignored.
            if (field.BagMethoPopup != null)
            {
                return;
            }
            // The method group LoadComplete is passed here, and the compiler binds whichever
            // overload matches the loader's callback delegate.
            field.BagMethoPopup = Loader<BagMethoPopup>.Load(LoadComplete);
        }

        public void LoadComplete(BagMethoPopup objectControl)
        {
            global::NGameObject.NObject.Field field = Static.Instance.Field;
            // The callback must belong to the popup stored in OnUp, and the assert checks this.
            global::Swift.Infra.Trace.Assert(objectControl == field.BagMethoPopup);

            field.BagMethoPopup.Control.Enable(true);
            field.BagMethoPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NBagMethoPopup.Close();

            long money = Logic.Static.Entity.User.Bag.Money;
            string formatMoney = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)money);

            // The displayed maximum comes from the asset limit tied to the player's level, not
            // from the bag contents.
            int freeCapacity = Logic.Static.Entity.User.Property.Player.Level.Level.AssetLimit.Bag.Metho.Value;
            string formatFreeCapacity = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)freeCapacity);

            field.BagMethoPopup.Control.Metho.SetText(formatMoney);
            field.BagMethoPopup.Control.MaxMetho.SetText(formatFreeCapacity);
        }

        /// <summary>
        /// Alternate completion path. It first lets Field.LoadCompleteUI handle the loaded object
        /// and context, then does the same setup as the other overload, and finally applies
        /// Common.SetFont to the control.
        /// </summary>
        public void LoadComplete(Object obj, IContext context)
        {
            global::NGameObject.NObject.Field field = Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            field.BagMethoPopup.Control.Enable(true);

            field.BagMethoPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NBagMethoPopup.Close();

            long money = Logic.Static.Entity.User.Bag.Money;
            string formatMoney = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)money);

            int freeCapacity = Logic.Static.Entity.User.Property.Player.Level.Level.AssetLimit.Bag.Metho.Value;
            string formatFreeCapacity = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)freeCapacity);

            field.BagMethoPopup.Control.Metho.SetText(formatMoney);
            field.BagMethoPopup.Control.MaxMetho.SetText(formatFreeCapacity);
            
            Common.SetFont(field.BagMethoPopup.Control);
        }
    }
}
