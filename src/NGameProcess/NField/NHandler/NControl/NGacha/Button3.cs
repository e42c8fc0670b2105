/*
 * Releasing this button selects level group 2 through Gacha.SelectLevelGroupButton; Button1,
 * Button2 and Button4 pass 0, 1 and 3.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class Button3 : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectLevelGroupButton(2);
        }
    }
}
