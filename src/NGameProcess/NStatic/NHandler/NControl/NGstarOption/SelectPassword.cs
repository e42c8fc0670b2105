/*
 * On release, closes the keyboard and routes the Gstar option popup: to the password set if the
 * password check fails, to the menu set when a Field object exists, and otherwise to the connect
 * set.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class SelectPassword : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.GstarOption popup = NGameObject.NObject.NStatic.Static.Instance.GstarOption.Control;

            Keyboard.Close();

            // The password is checked before the Field test, so a failed check always reopens the
            // password set.
            if(!NGameProcess.NStatic.NFunction.GstarOption.CheckPassword())
            {
                NGameProcess.NStatic.NFunction.GstarOption.OpenPasswordSet();
            }
            else if(null != NGameObject.NObject.Static.Instance.Field)
            {
                NGameProcess.NStatic.NFunction.GstarOption.OpenMenuSet();
            }
            else
            {
                NGameProcess.NStatic.NFunction.GstarOption.OpenConnectSet();
            }
        }
    }
}
