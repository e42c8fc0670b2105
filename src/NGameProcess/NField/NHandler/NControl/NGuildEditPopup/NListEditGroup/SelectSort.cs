/*
 * Handler whose four events all do nothing, so a control it is attached to ignores presses.
 */
using Swift.Infra;
using UnityEngine;
using NBase.NObject;

using NGameObject.NResource;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;


using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;


namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NListEditGroup
{
	public class SelectSort : IHandler
	{
		public SelectSort()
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
		}


		#endregion
	}

}
