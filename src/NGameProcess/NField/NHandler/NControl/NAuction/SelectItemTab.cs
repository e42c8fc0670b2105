/*
 * Handler for the auction item tabs. On release it reads the shared UI temp key, casts it through
 * int to the auction item-tab enum, and passes that tab to the auction tab selection.
 */
using UnityEngine;
using Debug = Swift.Infra.Trace;

namespace NGameProcess.NField.NHandler.NControl.NAuction
{
	public class SelectItemTab : NBase.NObject.IHandler
	{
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
			var field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.Auction.EItemTab itemTab = (NGameObject.NControl.Auction.EItemTab)(int)UIBase.NComponent.Static.Instance.Temp.Key;

			NGameProcess.NField.NFunction.Auction.SelectItemTab( itemTab );
		}
	}
}
