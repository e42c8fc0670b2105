/*
 * Toggles the DebugDisplay child of the main UI on each release. isShow is static, so every Frame
 * handler shares one on/off state; it starts off, so the first tap shows the display.
 */
using UnityEngine;

using UIBase;
using NGameObject.NObject;
using NGameProcess.NStatic;

using ClientLogic.NDebug;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class Frame : NBase.NObject.IHandler
	{
		private static bool isShow = false;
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
			isShow = !isShow;
			if(isShow)
			{
				Transform findUI = UIMain.Instance.gameObject.transform.FindChild("DebugDisplay");
				findUI.gameObject.SetActive(true);
			}
			else
			{
				Transform findUI = UIMain.Instance.gameObject.transform.FindChild("DebugDisplay");
				findUI.gameObject.SetActive(false);
			}
		}
		#endregion

	}
}
