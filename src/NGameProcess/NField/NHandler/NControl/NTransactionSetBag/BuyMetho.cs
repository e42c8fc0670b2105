/*
 * On release, shows a fixed system notice string using the message type found under the code
 * Manage; this handler sends no purchase request.
 */
using UnityEngine;

using Logic.NTable.NFlyweight;
using Logic.NTable;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetBag
{
	public class BuyMetho : NBase.NObject.IHandler
	{
		public BuyMetho()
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
			ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight messageFlyweight = ClientLogic.Table.NFlyweight.NMessage.MessageType.Static.Instance.Container.SearchCode("Manage");
			NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("준비중입니다.", messageFlyweight);
		}
	}
}
