/*
 * Satisfies NObject.IHandler with four empty callbacks and stores no state.
 */
using NBase;
using NGameObject.NControl;
using NObject = NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NSkillMenu
{
    public class OpenSkillPopup : NObject.IHandler
    {
        /// <summary>
        /// Takes no arguments because there are no fields, and down, long down, hover and up do
        /// nothing.
        /// </summary>
        public OpenSkillPopup() { }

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
