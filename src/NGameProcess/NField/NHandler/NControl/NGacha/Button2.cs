/*
 * Releasing this button selects level group 1 through Gacha.SelectLevelGroupButton; Button1,
 * Button3 and Button4 pass 0, 2 and 3.
 */
namespace NGameProcess.NField.NHandler.NControl.NGacha
{
    public class Button2 : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.Gacha.SelectLevelGroupButton(1);
        }
    }
}
