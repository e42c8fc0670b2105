/*
 * Only closes the on-screen keyboard when released; this handler takes no purchase step.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;
using Keyboard = NGameProcess.NStatic.Keyboard;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class Purchase : NBase.NObject.IHandler
	{
		#region IHandler implements
		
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
			Keyboard.Close();
		}
		#endregion
	}
}
