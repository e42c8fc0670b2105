/*
 * A menu button handler that, on release, calls NFunction.NUI.Menu.Disable with false. Its down,
 * long-down and hover events are empty.
 */
using NBase.NProcess;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NTransactionSet;
using UnityEngine;

using Logic.NFeature;

using Logic.NTable.NFlyweight;



namespace NGameProcess.NField.NHandler.NControl.NMenu
{
	public class Back : NBase.NObject.IHandler
	{
		public Back()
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
			NFunction.NUI.Menu.Disable(false);	
		}
	}
}
