/*
 * Releasing the reconnect popup's exit button only asks the facade to show the ending banner.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NReconnectPopup
{
	public class Exit : NBase.NObject.IHandler
	{	
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void 	OnUp()
		{
			NGameObject.NToy.Static.Instance.Facade.ShowEndingBanner();
		}
	}
}
