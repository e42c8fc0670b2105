/*
 * On release, opens the auction send screen through the field's Auction function; press, long
 * press and hover do nothing.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NStatic;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
	public class Auction : IHandler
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
            NGameProcess.NField.NFunction.Auction.OpenAuctionSend();
		}
		#endregion
	}
}
