/*
 * Closes the guild guardian window. On release it unloads the loaded GuildGuardian through its
 * loader and sets Field.GuildGuardian to null.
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

namespace NGameProcess.NField.NHandler.NControl.NGuildGuardian
{
    public class Close : IHandler
    {
        public Close()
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
            Field field = NGameObject.NObject.Static.Instance.Field;
            
            // Unload is given the stored object before the reference is cleared.
            Loader<GuildGuardian>.Unload(field.GuildGuardian);
            // Without this reset the field would keep pointing at an object that has been
            // unloaded.
            field.GuildGuardian = null;
        }

        #endregion
    }
}
