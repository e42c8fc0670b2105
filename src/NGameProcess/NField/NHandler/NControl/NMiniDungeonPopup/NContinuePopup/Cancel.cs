/*
 * Cancel button of the mini dungeon continue popup. Releasing it closes the mini dungeon popup;
 * the other input callbacks do nothing.
 */
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NContinuePopup
{
	public class Cancel : IHandler
	{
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
			NGameProcess.NField.NFunction.NMiniDungeon.MiniDungeon.OnMiniDungeonPopupClose();
		}
	}
}
