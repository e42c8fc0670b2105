/*
 * Closes the pet item info popup by clearing its focus item, unloading it through the UI loader
 * and clearing the field's reference. After that, code that checks field.ItemInfoPopup for null
 * treats the popup as closed.
 */
using NBase.NObject;
using Logic.NFeature;
using Logic.NPerform.NGame.NItem;
using Logic.NTable.NFlyweight.NCharacter;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using Swift.Infra;
using UnityEngine;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoPet
{
	public class Close : IHandler
	{
		public Close()
		{
		}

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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.ItemInfoPopup.FocusItem = null;
			Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
			field.ItemInfoPopup = null;
		}
	}
}
