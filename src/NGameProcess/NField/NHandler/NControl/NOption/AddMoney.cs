/*
 * On release, sends a development command that adds a fixed 5000 to money; the number is joined to
 * the text, giving 'Inventory Money 5000'.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class AddMoney : IHandler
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
			int AddMoneyValue = 5000;
			
			Logic.NPerform.NGame.NDevelop.CQ_Command.Send("Inventory Money "+AddMoneyValue);	
		}

		#endregion
	}
}
