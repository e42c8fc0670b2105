/*
 * Releases a guild buff when the player lets go of the guild menu's buff button. It takes the
 * focused buff icon from the info group and sends that buff's flyweight index to the server with
 * QA_UseBuff.
 */
using System;
using UnityEngine;

using NGameObject;
using NGameProcess;
using Logic;
using Swift;
using NGameProcess.NField;
using NObject = NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
    public class UseBuff : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.GuildMenu guildControl = NObject.Static.Instance.Field.GuildMenu.Control;
            // FocusBuffIndex is counted from 1 while IconList starts at 0. A focus index of 3
            // selects IconList[2], so the index must be at least 1 when this runs.
            NGameObject.NControl.NGuildMenu.BuffIcon icon = guildControl.InfoGroup.IconList[guildControl.InfoGroup.FocusBuffIndex - 1];

            Logic.NPerform.NGame.NGuild.QA_UseBuff.Send(icon.flyweight.Index.Value);
        }
    }
}
