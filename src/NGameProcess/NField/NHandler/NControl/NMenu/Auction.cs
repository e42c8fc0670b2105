/*
 * A menu button handler whose only action, on release, is to call
 * NFunction.Auction.OpenAuctionSend. The press, long-press and hover events are empty.
 */
using System.Collections.Generic;
using UnityEngine;
using NBase.NProcess;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NTransactionSet;

using Logic.NFeature;

using Logic.NTable.NFlyweight;




namespace NGameProcess.NField.NHandler.NControl.NMenu
{
	public class Auction : NBase.NObject.IHandler
	{
		public Auction()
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
            NFunction.Auction.OpenAuctionSend();
        }
	}
}
