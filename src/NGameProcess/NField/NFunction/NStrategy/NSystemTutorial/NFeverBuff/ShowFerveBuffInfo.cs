/*
 * Under key FeverBuff_ShowInfo, loads the fever buff UI once. When loading finishes, it enables
 * the UI, wires its close button and two buy buttons, and shows the player's money and cash.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFeverBuff
{
    using static Logic.Static;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NHandler.NControl.NFeverBuff;
    using Swift.Infra;
    using System;

    public class ShowFerveBuffInfo : IStrategy
    {
        /// <summary>
        /// Load callback. The assert requires that field.FeverBuff already holds the object being
        /// completed, so Execute's assignment must happen before this runs.
        /// </summary>
        private static void LoadCompleteFeverBuff(NGameObject.NObject.NField.NControl.FeverBuff objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.FeverBuff);
            var control = field.FeverBuff.Control;
            control.Enable(true);
            FeverBuff.NewListAllocate();
            // Each button gets a new handler object on every load.
            control.BtnClose.Handler = new Close();
            control.CrystalBuyButton.Handler = new BuyCrystal();
            control.MethoBuyButton.Handler = new BuyMetho();

            // Both amounts are cast to ulong before Common.FormatMoneyType formats them for
            // display.
            string text = Common.FormatMoneyType((ulong)Entity.User.Bag.Money);
            control.MethoValue.SetText(text, false);
            text = Common.FormatMoneyType((ulong)Entity.Account.Cash);
            control.CrystalValue.SetText(text, false);
        }

        public string Type
        {
            get
            {
                return "FeverBuff_ShowInfo";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A second call while the UI exists or is still loading does nothing, since
            // field.FeverBuff is already set.
            if (field.FeverBuff == null)
            {
                field.FeverBuff = Loader<NGameObject.NObject.NField.NControl.FeverBuff>.Load(new Loader<NGameObject.NObject.NField.NControl.FeverBuff>.LoadSuccess(LoadCompleteFeverBuff));
            }
        }
    }
}
