/*
 * Releasing this button selects level group 0 through Gacha.SelectLevelGroupButton; Button2 to
 * Button4 pass 1, 2 and 3.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class Button1 : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectLevelGroupButton(0);
        }
    }
}
