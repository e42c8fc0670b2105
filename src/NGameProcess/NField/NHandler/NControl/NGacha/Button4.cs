/*
 * Releasing this button selects level group 3 through Gacha.SelectLevelGroupButton; Button1 to
 * Button3 pass 0, 1 and 2.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class Button4 : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectLevelGroupButton(3);
        }
    }
}
