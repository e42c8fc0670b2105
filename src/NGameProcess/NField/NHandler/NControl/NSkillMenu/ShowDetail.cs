/*
 * Implements NObject.IHandler with no fields, and every one of its four input callbacks returns at
 * once without doing anything.
 */
using NBase;
using NGameObject.NControl.NSkill;
using NObject = NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NSkillMenu
{
    public class ShowDetail : NObject.IHandler
    {
        public ShowDetail() { }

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
        }
    }
}
