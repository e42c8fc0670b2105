/*
 * Opens the skill window through the field function on release; the class shares that function's
 * name, so the call is fully qualified.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class Skill : IHandler
    {
        public Skill()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            global::NGameProcess.NField.NFunction.Skill.Open();
        }
    }
}
