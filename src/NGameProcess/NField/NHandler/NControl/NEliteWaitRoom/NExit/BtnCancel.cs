/*
 * Cancels leaving the elite wait room by hiding the exit confirmation object that BtnExit showed.
 * Nothing is sent to the server and no other state changes.
 */
using UIBase.NComponent;
using NGameObject.NObject.NField;

using ClientLogic.Table.NFlyweight;
using ClientLogic.Table.NFlyweight.NEffect;
using ClientLogic.Table.NFlyweight.NTexture;
using ClientLogic.Table.NFlyweight.NUI;


using NMath = System.Math;

namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NExit
{
	public class BtnCancel : NBase.NObject.IHandler
	{
		public BtnCancel() {}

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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.EliteWaitRoom control = field.EliteWaitRoom.Control;
			control.ExitObject.SetActive(false);
		}
	}
}
