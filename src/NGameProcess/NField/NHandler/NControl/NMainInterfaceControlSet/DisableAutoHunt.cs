/*
 * Handles the auto-hunt button while auto-hunt is unavailable, and it only ever posts one of two
 * notices. The required level is looked up in the menu-visibility table, using the AutoHunt
 * category name as the search code.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class DisableAutoHunt : NBase.NObject.IHandler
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
            int PlayerLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            string Str = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.ECategory.AutoHunt.ToString();
            int NeedLevel = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.Static.Instance.Container.SearchCode(Str).Level.Value;
            // For example, a player at level 9 with NeedLevel 10 gets the level notice with 10 as
            // its argument, while a player at level 10 or higher gets the place notice.
            if (PlayerLevel < NeedLevel)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("AutoHunt_NotEnoughLevel", NeedLevel);
                return;
            }

            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("AutoHunt_CannotUseablePlace");
        }
    }
}
