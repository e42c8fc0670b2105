/*
 * On release, closes the nickname change popup through its shared function; other input is
 * ignored.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NNickNameChangePopup
{
    public class Cancel : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp() { NGameProcess.NStatic.NFunction.NickNameChangePopup.Close(); }
    }
}
