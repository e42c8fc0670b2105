/*
 * Shows the wait room's exit confirmation object and pushes that confirmation's cancel button onto
 * StackBackButton. NExit.BtnCancel and NExit.BtnConfirm both hide the object again, and only the
 * confirm path sends a return request.
 */
using UnityEngine;

using UIBase.NComponent;
using NGameObject.NObject.NField;
using ClientLogic.Table.NFlyweight;
using ClientLogic.Table.NFlyweight.NEffect;
using ClientLogic.Table.NFlyweight.NTexture;
using ClientLogic.Table.NFlyweight.NUI;
using NMath = System.Math;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom
{
	public class BtnExit : NBase.NObject.IHandler
	{
		public BtnExit() {}
		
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
			control.ExitObject.SetActive(true);
			StackBackButton.Push(control.Exit.BtnCancel);
		}
	}
}
