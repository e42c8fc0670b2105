/*
 * On release, sends the "Gstar ReadConfig" developer command to the server; nothing in the popup
 * changes here.
 */
using UnityEngine;

namespace NGameProcess.NStatic.NHandler.NControl.NGstarOption
{
    public class SelectGameSet : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            Logic.NPerform.NGame.NDevelop.CQ_Command.Send("Gstar ReadConfig");
        }
    }
}
