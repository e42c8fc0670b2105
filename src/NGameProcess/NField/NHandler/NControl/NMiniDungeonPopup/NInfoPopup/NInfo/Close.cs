/*
 * Close button of the mini dungeon info popup. Releasing it calls OnMiniDungeonPopupClose, the
 * same call the continue popup's cancel button makes.
 */
using UnityEngine;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NObject.NField;
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NInfo
{
	public class Close : IHandler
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
