/*
 * Sends a tribute-increase request when the guild guardian's tribute button is released. The
 * request goes out only while the guardian control is enabled and its leftCount is not zero.
 */
using System;

using NBase.NObject;
using Swift.Infra;
using UnityEngine;

using NGameObject.NResource;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;


using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Action = System.Action;

using Logic.NPerform;
using Logic.NPerform.NGame.NGuild;

namespace NGameProcess.NField.NHandler.NControl.NGuildGuardian
{
    public class Tribute : IHandler
    {
        public Tribute()
        {
        }

        #region Definition of IHandler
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
            NGameObject.NControl.GuildGuardian ctrl = NGameObject.NObject.Static.Instance.Field.GuildGuardian.Control;

            // A disabled control ignores presses entirely.
            if( ctrl.IsEnabled() == false )
            {
                return;
            }

            // Only a leftCount of exactly 0 blocks the request; any other value lets it through.
            if( ctrl.leftCount == 0 )
            {
                return;
            }

            // Send is called with no arguments; nothing from this control is passed to it.
            QA_IncreasedTribute.Send();
        }
        #endregion
    }
}
