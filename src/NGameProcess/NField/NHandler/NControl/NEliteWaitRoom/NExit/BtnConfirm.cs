/*
 * Confirms leaving the elite wait room. It sends the return-position request and then hides the
 * exit confirmation object.
 */
using UIBase.NComponent;
using NGameObject.NObject.NField;

using ClientLogic.Table.NFlyweight;
using ClientLogic.Table.NFlyweight.NEffect;
using ClientLogic.Table.NFlyweight.NTexture;
using ClientLogic.Table.NFlyweight.NUI;


using NMath = System.Math;
using UnityEngine;
using NGameObject;

namespace NGameProcess.NField.NHandler.NControl.NEliteWaitRoom.NExit
{
	public class BtnConfirm : NBase.NObject.IHandler
	{
		public BtnConfirm() {}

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
			// The request goes out first and the object is hidden right after, without waiting for
			// any reply.
			Logic.NPerform.NGame.NElite.CQ_ReturnPosition.Send();
			
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.EliteWaitRoom control = field.EliteWaitRoom.Control;
			control.ExitObject.SetActive(false);
		}
	}
}
