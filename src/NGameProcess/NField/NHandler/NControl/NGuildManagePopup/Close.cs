/*
 * Shared close handler for the guild manage popup, attached by the edit handlers to close, cancel
 * and disabled-OK buttons. On release it unloads the popup through Loader and sets
 * Field.GuildManagePopup to null. That reset is what lets the edit handlers' null check open a new
 * popup later.
 */
using System;

using Swift.Infra;
using UnityEngine;
using NBase.NObject;

using NGameObject.NResource;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;


using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;



using Action = System.Action;

using UIBase.NComponent;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NGuildManagePopup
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
            NGameObject.NControl.GuildManagePopup ctrl = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control;
            Field field = NGameObject.NObject.Static.Instance.Field;
            
            // The popup is unloaded first and the field cleared second, so Unload still receives
            // the stored object.
            Loader<GuildManagePopup>.Unload(field.GuildManagePopup);
            field.GuildManagePopup = null;
		}

        #endregion
	}
}
