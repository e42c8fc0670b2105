/*
 * Cancels the user's pending guild join request by sending the stored JoiningGuildNo to the server
 * with QA_UnrequestJoin.
 */
using UnityEngine;

using NGameObject;
using NGameProcess;
using Logic;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NSearchGroup
{
    public class Unjoin : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            ulong nowGuildNo = Static.Entity.User.Property.Guilder.JoiningGuildNo;
            Logic.NPerform.NGame.NGuild.QA_UnrequestJoin.Send(nowGuildNo);
        }
    }
}
