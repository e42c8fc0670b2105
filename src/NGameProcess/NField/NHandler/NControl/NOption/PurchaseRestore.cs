/*
 * Turns the market's RestoreTest flag on and labels the button 'Purchase Restore : ON'. Nothing
 * here turns the flag off, so repeated taps leave it on.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using ClientLogic.NDebug;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class PurchaseRestore : NBase.NObject.IHandler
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
			NGameObject.NPurchase.Static.Instance.Market.RestoreTest = true;
			
			//텍스트 변경
			var ui = NGameObject.NObject.Static.Instance.Field;
			ui.Option.Control.PurchaseRestoreButtonText.SetText("Purchase Restore : ON", false);
		}
		#endregion
	}
}
