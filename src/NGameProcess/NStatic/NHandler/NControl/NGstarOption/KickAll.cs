/*
 * On release, sends the "Gstar KickAll" developer command to the server, with no confirmation step
 * before it.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class KickAll : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            Logic.NPerform.NGame.NDevelop.CQ_Command.Send("Gstar KickAll");
        }
    }
}
