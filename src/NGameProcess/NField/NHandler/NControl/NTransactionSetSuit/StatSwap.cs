/*
 * Opens the stat view through Stat.Open on release. The down, long-down and hover callbacks do
 * nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetSuit
{
    public class StatSwap : NBase.NObject.IHandler
    {
        public void OnDown() {}

        public void OnLongDown() {}

        public void OnHover() {}

        public void OnUp()
        {
            NGameProcess.NField.NFunction.Stat.Open();
        }
    }
}
