/*
 * Logs out through the NToy facade when released; press, long press and hover do nothing.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class Logout : NBase.NObject.IHandler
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
			NGameObject.NToy.Static.Instance.Facade.Logout();			
		}

		#endregion

	}
}
