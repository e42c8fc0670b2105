/*
 * Two buttons of the standalone crystal shortage popup, acting only in OnUp. BtnCancel closes it
 * through CristalNotEnoughPopup.Close, and BtnConfirm opens crystal charging.
 */
using NBase;
using NBase.NObject;
using NBase.NObject.NFlyweight;
using NGameObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NStatic;
using NGameProcess.NStatic;
using UIBase.NComponent;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NResource;

namespace NGameProcess.NField.NHandler.NControl
{
	namespace NCristalNotEnoughPopup
	{
		public class BtnCancel : NBase.NObject.IHandler
		{
			public BtnCancel()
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
				// A static Close call; no popup instance is looked up here.
				NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.Close();
			}
		}

		public class BtnConfirm : NBase.NObject.IHandler
		{
			public BtnConfirm()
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
				// Only opens the charge screen; unlike BtnCancel it does not call Close.
				NGameProcess.NStatic.NFunction.CristalCharge.Open();
			}
		}
	}
}
