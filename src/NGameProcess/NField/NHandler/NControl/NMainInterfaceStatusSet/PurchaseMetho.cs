/*
 * Handles a button on the main interface status set: releasing it shows a fixed notice through
 * SystemMessage, styled with the message type found under the code "Manage". The press, long-press
 * and hover callbacks do nothing.
 */
using UnityEngine;

using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;

using NHandler;
using Common;


namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceStatusSet
{
	public class PurchaseMetho : IHandler
	{
		public PurchaseMetho()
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
			ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight flyweight = ClientLogic.Table.NFlyweight.NMessage.MessageType.Static.Instance.Container.SearchCode("Manage");

			SystemMessage.Notify("준비중입니다.", flyweight);
		}
	}
}
