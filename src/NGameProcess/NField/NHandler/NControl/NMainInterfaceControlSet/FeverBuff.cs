/*
 * Opens the fever buff panel on release if it is not already stored on the Field. Once loading is
 * done, the panel is enabled and its list is allocated. The close button and the crystal and metho
 * buy buttons get their handlers. The player's bag money and account cash are then shown as
 * formatted text.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class FeverBuff : NBase.NObject.IHandler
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The stored reference blocks a second load while the panel exists.
            if (field.FeverBuff == null)
            {
                field.FeverBuff = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.FeverBuff>.Load(LoadCompleteFeverBuff);
            }
        }

        /// <summary>
        /// Asserts that the loaded object is the one stored on Field, then calls NewListAllocate
        /// before wiring the buttons.
        /// </summary>
        private static void LoadCompleteFeverBuff(NGameObject.NObject.NField.NControl.FeverBuff objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.FeverBuff);
            NGameObject.NControl.FeverBuff control = field.FeverBuff.Control;
            control.Enable(true);
            NFunction.FeverBuff.NewListAllocate();

            control.BtnClose.Handler = new NHandler.NControl.NFeverBuff.Close();
            control.CrystalBuyButton.Handler = new NHandler.NControl.NFeverBuff.BuyCrystal();
            control.MethoBuyButton.Handler = new NHandler.NControl.NFeverBuff.BuyMetho();

            // Bag money and account cash are both cast to ulong before being passed to
            // FormatMoneyType.
            string meto = NFunction.Common.FormatMoneyType((ulong)Logic.Static.Entity.User.Bag.Money);
            control.MethoValue.SetText(meto, false);

            string crystal = NFunction.Common.FormatMoneyType((ulong)Logic.Static.Entity.Account.Cash);
            control.CrystalValue.SetText(crystal, false);
        }
    }
}
